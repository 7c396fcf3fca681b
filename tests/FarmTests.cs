using Tests.Support;
using Xunit;

namespace Tests
{
    // The "Game" scene's home: opening the farm, the forced notice, the review request,
    // resuming, and an empty farm.
    public class FarmTests
    {

        [Fact]
        public void FarmShowsThePlayerTheInsectTheFeedAndTheField()
        {
            using GameRun run = GameRun.ReturningPlayer();
            string output = run.Play("wait 2", "tap GameUI", "screen");

            // A bare component name with no method is refused. The usage text must follow the
            // echoed command directly, so taps need the Component.Method form used everywhere
            // else.
            Assert.Contains("> tap GameUI\nusage: tap", output);
            Assert.Equal(new[] { "games/allInfo" }, run.Paths());
            Assert.Equal("tok-1", run.Requests[0].Token);
            Assert.Contains("userNameText \"ムシ太郎\"", output);
            Assert.Contains("coinText \"500\"", output);
            Assert.Contains("ticketNumText \"2\"", output);
            Assert.Contains("insectNameText \"カブトムシ\"", output);
            Assert.Contains("growthLevelText \"2 / 5\"", output);
            Assert.Contains("heartText \"12\"", output);
            // Only the first three digits of the size are fixed. The regex accepts any three
            // further decimals, so the test does not depend on the exact fraction of the 43.3…
            // value.
            Assert.Matches("sizeText \"43\\.3\\d{3}mm\"", output);
            Assert.Contains("feedImage <Textures/Feed/101>", output);
            Assert.Contains("GameFieldBgFarm [GameFieldBgFarm]", output);
            Assert.Contains("InsectImageLarva [InsectImageLarva]", output);
            Assert.Contains("GameFriendInsect [GameFriendInsect]", output);
            Assert.Contains("[CloudImage]", output);
            Assert.Contains("subButtonsGroupObj", output);
            Assert.Contains("presentButton", output);
            // The debug button must not appear on this farm screen.
            Assert.DoesNotContain("debugButton", output);
        }

        [Fact]
        public void DecliningTheRetryGoesHomeAndLoadsTheFarmAgain()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The allInfo reply is made an error (500, server-error message). This makes the scene
            // offer a retry, which the test declines.
            run.Reply("games/allInfo", new { }, 500, "サーバーエラーです。");
            string output = run.Play("wait 2", "tap ConfirmDialog.OnClickNoButton", "wait 1", "screen", "tap CommonDialog.OnClickOkButton", "wait 3");

            Assert.Contains("messageText \"ホームに戻ります。\"", output);
            // Counting the pieces of the split, minus one, gives the number of "Scene: Game"
            // lines. Two means the scene loaded once at the start and once more after the player
            // went home, which matches the two allInfo requests.
            Assert.Equal(2, output.Split("Scene: Game").Length - 1);
            Assert.Equal(new[] { "games/allInfo", "games/allInfo" }, run.Paths());
        }

        [Fact]
        public void DuringTheTutorialTheMenuAndSubButtonsAreHidden()
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 40 });
            // The tutorial step is set both in the prefs and in the server reply, so both agree on
            // step 40.
            run.Edit("games/allInfo", content => content["user"]["tutorialStep"] = 40);
            string output = run.Play("wait 2", "screen");

            Assert.Contains("insectNameText \"カブトムシ\"", output);
            Assert.DoesNotContain("subButtonsGroupObj", output);
            Assert.DoesNotContain("menuButton", output);
            Assert.DoesNotContain("presentButton", output);
        }

        [Fact]
        public void ForcedNoticeOpensTheWebViewAndClosingItGoesOn()
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 999, USER_NoticeVersion = -1, USER_ReviewRequest = 1 });
            string output = run.Play("wait 2", "screen", "tap WebViewDialog.OnClickCloseButton", "wait 1", "screen");

            Assert.Contains("WebView shown: https://app-server.example/web/mushiikusei/notices/index?apv=4&osType=ANDROID", output);
            string[] screens = output.Split("> screen");
            // The first screen shows only the web view, with no user header under it. After
            // closing, the second screen has the farm back.
            Assert.DoesNotContain("userHeaderInfo", screens[1]);
            Assert.Contains("WebViewDialog", screens[1]);
            Assert.DoesNotContain("WebViewDialog", screens[2]);
            Assert.Contains("userNameText \"ムシ太郎\"", screens[2]);
            // Closing the notice must save notice version 0. That is the value the review tests
            // start from so that no notice opens in them.
            Assert.Equal(0, run.SavedPrefs()["USER_NoticeVersion"].GetInt32());
        }

        [Theory]
        [InlineData("OnClickYesButton", true)]
        [InlineData("OnClickNoButton", false)]
        public void ReviewRequestOpensTheStoreOnlyOnYesAndNeverAsksAgain(string button, bool opensStore)
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 999, USER_NoticeVersion = 0 });
            string output = run.Play("wait 2", "screen", "tap AppReviewDialog." + button, "wait 1");

            Assert.Contains("titleText \"いつも遊んでくれてありがとう！\"", output);
            Assert.Equal(opensStore, output.Contains("OpenURL: https://store.example/android/mushiikusei"));
            Assert.Equal(1, run.SavedPrefs()["USER_ReviewRequest"].GetInt32());

            // A second Play on the same run must not ask again, whichever button was pressed.
            string again = run.Play("wait 2", "screen");
            Assert.DoesNotContain("AppReviewDialog", again);
        }

        [Fact]
        public void ReviewIsNotRequestedBeforeTheEvolveTutorial()
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 999, USER_NoticeVersion = 0 });
            // Setting the fifth tutorial status to 0 marks the evolve tutorial as not done. The
            // evolve test reports that tutorial with functionId 5. With it undone, no review
            // dialog may appear.
            run.Edit("games/allInfo", content => content["userFunctionTutorialStatuses"][4]["status"] = 0);
            string output = run.Play("wait 2", "screen");

            Assert.DoesNotContain("AppReviewDialog", output);
        }

        [Fact]
        public void ShortPauseReloadsTheBanner()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // A zero-length pause must reload the banner without sending any request beyond the
            // first allInfo.
            string output = run.Play("wait 2", "pause 0", "wait 1");

            Assert.Contains("[AdMob] reload banner", output);
            Assert.Single(run.Requests);
        }

        [Fact]
        public void EmptyFarmRequestsTheLarvaList()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Both insect objects are emptied, which leaves no insect on the farm. The expected
            // result is a larva-list request, a "-" name, the larva list dialog and no GameInsect
            // object.
            run.Edit("games/allInfo", content => { content["userFarmInsect"] = new System.Text.Json.Nodes.JsonObject(); content["friendUserFarmInsect"] = new System.Text.Json.Nodes.JsonObject(); });
            string output = run.Play("wait 2", "screen");

            Assert.Equal(new[] { "games/allInfo", "insects/getLarvaList" }, run.Paths());
            Assert.Contains("insectNameText \"-\"", output);
            Assert.Contains("InsectLarvaListDialog [InsectLarvaListDialog]", output);
            Assert.DoesNotContain("GameInsect", output);
        }
    }
}
