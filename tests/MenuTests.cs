/*
 * Plays a returning player's farm through the side features and the menus. The tests check
 * screens, request order and bodies, and the web views, URLs, shares and ads that the output logs.
 * Runs from GameRun.ReturningPlayer begin with games/allInfo, so Requests[1] and Skip(1) start at
 * the first call the tapped feature makes. The output is split at each screen dump, so screens[1]
 * is the first dump.
 */
using Tests.Support;
using Xunit;

namespace Tests
{
    // Around the farm and the menus: friend, treasure, dictionary, feature tutorials, background,
    // presents, menu pages, account code, name registration and the debug menu.
    public class MenuTests
    {

        /// <summary>
        /// The base of each web page the menu and help buttons open. The page path and the apv and
        /// osType query follow it.
        /// </summary>
        const string WebHost = "https://app-server.example/web/mushiikusei/";

        [Fact]
        public void GreetingAFriendsInsectGivesCoinsOnce()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The friend's insect is reached through the second ConfortableButton. Four seconds
            // pass before the reward screen is dumped.
            string output = run.Play("wait 2", "tap ConfortableButton#1.OnClickButton", "wait 1", "screen", "tap FriendInsectGreetDialog.OnClickGreetButton", "wait 4",
                "screen", "tap GetRewardDialog.OnClickOkButton", "wait 3", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("「<color=#FF4008FF>チョウ子</color>」が育ててる、\\n\\n<color=#FF4008FF>モンシロチョウ</color>\\n\\nが遊びに来てくれたよ！", screens[1]);
            // The greet request names the friend's user insect, 2002.
            Assert.Equal("{\"targetUserInsectId\":2002}", run.Requests[1].Body);
            Assert.Contains("rewardNameText \"コイン x50\"", screens[2]);
            // A reward of 50 coins gives 550, so the player started with 500. The greet button is
            // then disabled and the greeted label is shown, so the greeting is given once.
            Assert.Contains("coinText \"550\"", screens[3]);
            Assert.Contains("greetButton (disabled)", screens[3]);
            Assert.Contains("greetedText", screens[3]);
        }

        [Fact]
        public void TreasurePlaysTheVideoAndGivesItsReward()
        {
            using GameRun run = GameRun.ReturningPlayer();
            string output = run.Play("wait 2", "screen", "tap GameTreasure.OnClickTreasureButton", "wait 1", "tap ConfirmDialog.OnClickYesButton", "wait 2", "screen",
                "tap GetRewardDialog.OnClickOkButton", "wait 3", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("treasureButton", screens[1]);
            // The rewarded video ad is shown, and games/receiveTreasure is the first request after
            // allInfo.
            Assert.Contains("Ad shown: rewardedVideo", output);
            Assert.Equal("games/receiveTreasure", run.Paths()[1]);
            Assert.Contains("rewardNameText \"コイン x50\"", screens[2]);
            Assert.Contains("coinText \"550\"", screens[3]);
        }

        [Fact]
        public void DictionaryShowsTheInsectsTheirDetailAndReplaysAStory()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Sets maxGrowth of the first dictionary insect to 4 before opening the list.
            run.Edit("dictionaries/getList", content => content["dictionaryInsects"][0]["maxGrowth"] = 4);
            string output = run.Play("wait 2", "tap GameUI.OnClickDictionaryButton", "wait 1", "screen", "tap DictionaryListItem#0.OnClickBgButton", "wait 1",
                "tap DictionaryListItemDialog.OnClickLinkButton", "tap DictionaryListItemDialog.OnClickStoryButton", "wait 1", "screen",
                "tap DictionaryInsectStoryListItem#0.OnClickPlayButton", "wait 2", "screen");
            string[] screens = output.Split("> screen");

            // The list counts one registered insect on one page and shows the unregistered
            // insect's name as question marks.
            Assert.Contains("registeredNumText \"登録した虫 1\"", screens[1]);
            Assert.Contains("pageText \"1/1\"", screens[1]);
            Assert.Contains("insectNameText \"？？？\"", screens[1]);
            Assert.Contains("insectTypeText \"コウチュウ\"", screens[2]);
            Assert.Contains("breedCountText \"1\"", screens[2]);
            Assert.Contains("descriptionText \"角が立派な甲虫の王様。夜に樹液に集まる。\"", screens[2]);
            // The link button opens the insect's page, and the story list shows the story that the
            // play button later sends as insectStoryId 71.
            Assert.Contains("OpenURL: https://zukan.example/insects/1", output);
            Assert.Contains("titleText \"土の中のくらし\"", screens[2]);
            Assert.Equal("{\"insectStoryId\":71}", run.Requests.Single(r => r.Path.EndsWith("insects/playStory")).Body);
            Assert.Contains("messageText \"『土の中のくらし』\"", screens[3]);
        }

        [Fact]
        public void DictionaryPagesHoldNineInsects()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Copies the second dictionary entry eight times with ids 3 to 10, which makes ten
            // entries. At nine a page, page one holds 9 and page two holds 1.
            run.Edit("dictionaries/getList", content =>
            {
                var insects = content["dictionaryInsects"].AsArray();
                for (int id = 3; id <= 10; id++)
                {
                    var copy = insects[1].DeepClone();
                    copy["insect"]["id"] = id;
                    insects.Add(copy);
                }
            });
            string output = run.Play("wait 2", "tap GameUI.OnClickDictionaryButton", "wait 1", "screen", "tap DictionaryView.OnClickRightArrowButton", "wait 1", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("pageText \"1/2\"", screens[1]);
            // Counting split parts minus one gives the number of list items on that screen.
            Assert.Equal(9, screens[1].Split("[DictionaryListItem]").Length - 1);
            Assert.Contains("pageText \"2/2\"", screens[2]);
            Assert.Equal(1, screens[2].Split("[DictionaryListItem]").Length - 1);
        }

        [Fact]
        public void FeatureTutorialsRunOnceAndAreRecorded()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Sets the statuses at indexes 5 and 6 back to 0 so that the dictionary and background
            // tutorials run. They are recorded below as functionIds 6 and 7.
            run.Edit("games/allInfo", content => { content["userFunctionTutorialStatuses"][5]["status"] = 0; content["userFunctionTutorialStatuses"][6]["status"] = 0; });
            string output = run.Play(new[] { "wait 2", "tap GameUI.OnClickDictionaryButton", "wait 1" }
                .Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 10)).Concat(new[] { "wait 1", "tap DictionaryView.OnClickCloseButton", "wait 1",
                "tap GameUI.OnClickDictionaryButton", "wait 1", "tap DictionaryView.OnClickCloseButton", "wait 1", "tap GameUI.OnClickFarmBgButton", "wait 1" })
                .Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 10)).Concat(new[] { "wait 1" }).ToArray());

            // Opening the dictionary a second time sends no status update, which shows that each
            // tutorial runs once.
            Assert.Equal(new[] { "dictionaries/getList", "users/updateFunctionTutorialStatus", "dictionaries/getList", "games/getFarmBgList", "users/updateFunctionTutorialStatus" },
                run.Paths().Skip(1));
            Assert.Equal("{\"functionId\":6}", run.Requests[2].Body);
            Assert.Equal("{\"functionId\":7}", run.Requests[5].Body);
        }

        [Fact]
        public void BackgroundListLocksMarksAndChanges()
        {
            using GameRun run = GameRun.ReturningPlayer();
            string output = run.Play("wait 2", "tap GameUI.OnClickFarmBgButton", "wait 1", "screen", "tap FarmBgListItem#1.OnClickChangeButton", "wait 3");

            // The list marks the background in use and shows the unlock condition of a locked one.
            // Changing to item #1 sends farmBgId 2 and then reloads allInfo.
            Assert.Matches("nameText \"はたけ\"\\n(.*\\n)*?\\s+settingBgImage", output);
            Assert.Contains("descriptionText \"成虫を3種登録\\nで解放\"", output);
            Assert.Equal(new[] { "games/allInfo", "games/getFarmBgList", "games/changeFarmBg", "games/allInfo" }, run.Paths());
            Assert.Equal("{\"farmBgId\":2}", run.Requests[2].Body);
        }

        [Fact]
        public void PresentBoxReceivesAPresentAndForgetsIt()
        {
            using GameRun run = GameRun.ReturningPlayer();
            string output = run.Play("wait 2", "tap GameUI.OnClickPresentButton", "wait 1", "screen", "tap PresentListItem#0.OnClickReceiveButton", "wait 2", "screen",
                "tap GetRewardDialog.OnClickOkButton", "wait 1", "tap PresentListDialog.OnClickCloseButton", "wait 1", "tap GameUI.OnClickPresentButton", "wait 1", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("itemNameText \"飼育キットチケットx1\"", screens[1]);
            Assert.Contains("messageText \"メンテナンスのおわび\"", screens[1]);
            // Receiving item #0 sends userPresentId 501, and the reward dialog names a ticket.
            Assert.Equal("{\"userPresentId\":501}", run.Requests[1].Body);
            Assert.Contains("rewardNameText \"飼育キットチケット x1\"", screens[2]);
            // In the reopened box, the received present is gone while the other present is still
            // listed.
            Assert.DoesNotContain("ログインボーナス", screens[3]);
            Assert.Contains("メンテナンスのおわび", screens[3]);
            Assert.Contains("presentButton", screens[3]);
        }

        [Fact]
        public void MenuOpensItsPagesAndShares()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The taps have no waits between them because each page or share is logged when it is
            // tapped.
            string output = run.Play("wait 2", "tap GameUI.OnClickMenuButton", "wait 1", "screen", "tap MenuDialog.OnClickNoticeButton", "tap MenuDialog.OnClickTermsButton",
                "tap MenuDialog.OnClickTokusyoButton", "tap MenuDialog.OnClickPrivacyButton", "tap MenuDialog.OnClickBlogButton", "tap MenuDialog.OnClickShareButton",
                "tap MenuDialog.OnClickInquiryButton", "tap GameUI.OnClickHelpButton", "tap GameUI.OnClickRecommendButton");

            Assert.Contains("versionText \"Version: 1.1.0\"", output);
            // Each of these pages opens in a web view with the same app version and OS query. The
            // blog, the share and the inquiry go through OpenURL or Share instead.
            foreach (string page in new[] { "notices/index", "options/terms", "options/tokusyo", "options/privacy", "helps/index", "notices/recommend" })
            {
                Assert.Contains("WebView: " + WebHost + page + "?apv=4&osType=ANDROID", output);
            }
            Assert.Contains("OpenURL: https://blog.mushiikusei.example/", output);
            Assert.Contains("Share: 虫を育てて観察しよう！「むしいくせい」 https://mushiikusei.example/", output);
            Assert.Contains("OpenURL: mailto:support@inquiry.example?subject=", output);
        }

        [Fact]
        public void AccountCodeDialogShowsTheCode()
        {
            using GameRun run = GameRun.ReturningPlayer();
            string output = run.Play("wait 2", "tap GameUI.OnClickMenuButton", "wait 1", "tap MenuDialog.OnClickChangeAccountCodeButton", "wait 1",
                "tap ChangeAccountCodeDialog.OnClickGetCodeButton", "wait 1", "screen");

            // Getting the code calls users/getLoginCode right after allInfo and shows the id, the
            // passcode and the expiry date from its reply.
            Assert.Equal("users/getLoginCode", run.Paths()[1]);
            Assert.Contains("loginIdText \"MUSHI1234\"", output);
            Assert.Contains("passcodeText \"5678\"", output);
            Assert.Contains("limitDateText \"有効期限： <color=#902000>2026/12/31 23:59</color>\"", output);
        }

        [Fact]
        public void NameRegistrationEndsTheTutorial()
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 70 });
            run.Edit("games/allInfo", content => content["user"]["tutorialStep"] = 70);
            // The updateName reply carries the name that the next screen shows.
            run.Edit("users/updateName", content => content["user"]["name"] = "むしお");
            string output = run.Play(new[] { "wait 2" }.Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 9)).Concat(new[] { "wait 1",
                "tap UserNameRegisterDialog.OnClickOkButton", "wait 1", "screen", "tap CommonDialog.OnClickOkButton", "type UserNameRegisterDialog.userNameInputField むしお",
                "tap UserNameRegisterDialog.OnClickOkButton", "wait 1", "screen" })
                .Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 9)).Concat(new[] { "wait 1", "screen" }).ToArray());
            string[] screens = output.Split("> screen");

            // Ok with an empty field shows an error and sends nothing, so exactly one updateName
            // request is expected. After the name, nine story taps lead to a ticket reward.
            Assert.Contains("messageText \"名前が入力されていません。\"", screens[1]);
            Assert.Equal("{\"userName\":\"むしお\"}", run.Requests.Single(r => r.Path.EndsWith("users/updateName")).Body);
            Assert.Contains("むしお", screens[2]);
            Assert.Contains("rewardNameText \"飼育キットチケット x1\"", screens[3]);
            // Registering the name ends the tutorial at 999.
            Assert.Equal(999, run.SavedPrefs()["USER_TutorialStatus"].GetInt32());
        }

        [Fact]
        public void DebugCommandsSendTheirValuesAndClearTheirFields()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The first add-coin tap with an empty field sends nothing, so only one addCoin
            // request appears.
            string output = run.Play("wait 2", "tap GameUI.OnClickDebugButton", "wait 1", "tap DebugDialog.OnClickAddCoinButton",
                "type DebugDialog.addCoinNumInputField 1000", "tap DebugDialog.OnClickAddCoinButton", "wait 1",
                "type DebugDialog.addItemIdInputField 101", "type DebugDialog.addItemNumInputField 3", "tap DebugDialog.OnClickAddItemButton", "wait 1",
                "tap DebugDialog.OnClickOpenAllDictionaryButton", "wait 1", "screen");

            // The open-all request uses a longer path prefix than the other two debug calls.
            Assert.Equal(new[] { "debugs/addCoin", "debugs/addUserItem", "json/mushikore/debugs/openAllDictionary" }, run.Paths().Skip(1));
            Assert.Equal("{\"num\":1000}", run.Requests[1].Body);
            Assert.Equal("{\"itemId\":101,\"num\":3}", run.Requests[2].Body);
            // After sending, the coin field no longer shows 1000.
            Assert.DoesNotContain("\"1000\"", output.Split("> screen")[1]);
        }
    }
}
