/*
 * The tests edit the farm insect in the allInfo reply (elapsed time, due present or story times, a
 * pending event) and the replies that follow. They then tap the insect's balloon or the event
 * dialog and check the dialogs shown, the requests sent and whether an ad was shown. Now is read
 * once, when the class loads, so times set from it lie in the past when the run starts.
 */
using System.Text.Json.Nodes;
using Tests.Support;
using Xunit;

namespace Tests
{
    // The insect on the farm: level up, evolve, present, story, events, and the ads after them.
    public class InsectTests
    {
        static readonly long Now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();


        /// <summary>
        /// This sets 7200 elapsed seconds (two hours), which the level-up test expects to give a
        /// 50.0000mm insect with a level-up balloon. It also sets two feature-tutorial statuses
        /// together, so both count as done or both as not done. Edit returns the run, so the edited
        /// run comes back directly.
        /// </summary>
        static GameRun ReadyToLevelUp(bool tutorialDone)
        {
            GameRun run = GameRun.ReturningPlayer();
            return run.Edit("games/allInfo", content =>
            {
                content["userFarmInsect"]["elapsedSeconds"] = 7200;
                content["userFunctionTutorialStatuses"][3]["status"] = tutorialDone ? 1 : 0;
                content["userFunctionTutorialStatuses"][4]["status"] = tutorialDone ? 1 : 0;
            });
        }

        /// <summary>
        /// This gives a number of next-page taps on the story balloon dialog.
        /// </summary>
        static string[] Next(int pages)
        {
            return Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", pages).ToArray();
        }

        [Fact]
        public void GrownInsectLevelsUpWithItsRewardAndTheFeatureTutorial()
        {
            using GameRun run = ReadyToLevelUp(false);
            // The order is: tap the balloon, wait for the level-up, OK on the reward, four story
            // pages, then OK on the level-up dialog.
            string output = run.Play(new[] { "wait 2", "screen", "tap ConfortableButton#0.OnClickButton", "wait 9", "screen", "tap GetRewardDialog.OnClickOkButton", "wait 1" }
                .Concat(Next(4)).Concat(new[] { "wait 1", "tap InsectLevelUpDialog.OnClickOkButton", "wait 3" }).ToArray());
            string[] screens = output.Split("> screen");

            Assert.Contains("sizeText \"50.0000mm\"", screens[1]);
            Assert.Contains("emotionBalloonIconImage <Textures/Farm/balloon_levelup>", screens[1]);
            Assert.Contains("messageText \"カブトムシ\\nが成長して大きくなった！\"", screens[2]);
            Assert.Contains("levelText \"3\"", screens[2]);
            Assert.Contains("okButton", screens[2]);
            Assert.Contains("rewardNameText \"ハート x3\"", screens[2]);
            // With the tutorial undone, level-up reports tutorial functionId 4 and then reloads
            // allInfo. No ad may be shown.
            Assert.Equal(new[] { "games/allInfo", "insects/levelUp", "users/updateFunctionTutorialStatus", "games/allInfo" }, run.Paths());
            Assert.Equal("{\"functionId\":4}", run.Requests[2].Body);
            Assert.DoesNotContain("Ad shown", output);
        }

        [Fact]
        public void AfterItsTutorialALevelUpShowsTheAdAtItsRate()
        {
            using GameRun run = ReadyToLevelUp(true);
            // With the level-up ad rate at 100, the test expects the video ad after the reward.
            run.Edit("games/allInfo", content => content["appSettings"]["adRateInfo"]["insectLevelUp"] = 100);
            string output = run.Play("wait 2", "tap ConfortableButton#0.OnClickButton", "wait 9", "tap GetRewardDialog.OnClickOkButton", "wait 1");

            Assert.Contains("Ad shown: video", output);
            // With the tutorial already done, no tutorial status is sent.
            Assert.DoesNotContain("users/updateFunctionTutorialStatus", run.Paths());
        }

        [Fact]
        public void EvolvingShowsTheNewGrowthAndTheEvolveTutorial()
        {
            using GameRun run = ReadyToLevelUp(false);
            // The level-up reply is turned into an evolution to growth 3 with the pupa image and
            // the new flag. The wait after the tap is 16 seconds here, against 9 for a plain
            // level-up.
            run.Edit("insects/levelUp", content =>
            {
                content["isEvolve"] = true;
                content["isNew"] = true;
                content["newUserFarmInsect"]["level"] = 1;
                content["newUserFarmInsect"]["insectGrowth"]["growth"] = 3;
                content["newUserFarmInsect"]["insectGrowth"]["className"] = "InsectImagePupa";
            });
            string output = run.Play(new[] { "wait 2", "tap ConfortableButton#0.OnClickButton", "wait 16", "screen", "tap GetRewardDialog.OnClickOkButton", "wait 1" }
                .Concat(Next(4)).Concat(new[] { "wait 1", "tap InsectEvolveDialog.OnClickOkButton", "wait 3" }).ToArray());

            Assert.Contains("messageText \"カブトムシ\\nがさなぎに進化した！\"", output);
            Assert.Contains("NewEffect [NewEffect]", output);
            Assert.Contains("InsectImagePupa [InsectImagePupa]", output);
            Assert.Equal(new[] { "games/allInfo", "insects/levelUp", "users/updateFunctionTutorialStatus", "games/allInfo" }, run.Paths());
            // Evolving reports functionId 5, where a plain level-up reports 4.
            Assert.Equal("{\"functionId\":5}", run.Requests[2].Body);
        }

        [Fact]
        public void PresentBalloonGivesThePresent()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The next present time is one minute ago, so the present is due. The reply sets the
            // coins to 550, which is 500 plus the 50-coin reward shown.
            run.Edit("games/allInfo", content => content["userFarmInsect"]["nextPresentTime"] = Now - 60);
            run.Edit("insects/receivePresent", content => content["user"]["coin"] = 550);
            string output = run.Play("wait 2", "screen", "tap ConfortableButton#0.OnClickButton", "wait 1", "screen", "wait 3", "screen",
                "tap GetRewardDialog.OnClickOkButton", "wait 1", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("emotionBalloonIconImage <Textures/Farm/balloon_present>", screens[1]);
            Assert.Equal("insects/receivePresent", run.Paths()[1]);
            Assert.Contains("messageText \"カブトムシ\\nからプレゼント！\"", screens[2]);
            Assert.Contains("rewardNameText \"コイン x50\"", screens[3]);
            Assert.DoesNotContain("InsectReceivePresentDialog", screens[4]);
            // After OK, both the present dialog and the present balloon are gone.
            Assert.DoesNotContain("balloon_present", screens[4]);
            Assert.Contains("coinText \"550\"", screens[4]);
        }

        [Fact]
        public void StoryBalloonTellsTheStoryAndGivesItsReward()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The story time is one minute ago, so the story balloon shows. The tap deposits the
            // story.
            run.Edit("games/allInfo", content => content["userFarmInsect"]["nextStoryTime"] = Now - 60);
            string output = run.Play(new[] { "wait 2", "screen", "tap ConfortableButton#0.OnClickButton", "wait 2", "screen", "tap InsectStoryDialog.OnClickBalloonBg", "wait 1", "screen" }
                .Concat(Next(2)).Concat(new[] { "wait 2", "screen", "tap GetRewardDialog.OnClickOkButton", "wait 3", "screen" }).ToArray());
            string[] screens = output.Split("> screen");

            Assert.Contains("emotionBalloonIconImage <Textures/Farm/balloon_story>", screens[1]);
            Assert.Equal("insects/depositStory", run.Paths()[1]);
            Assert.Contains("messageText \"『土の中のくらし』\"", screens[2]);
            Assert.Contains("<color=#FF4008FF>カブトムシ</color>の幼虫は土の中で育つんだ。", screens[3]);
            Assert.Contains("rewardNameText \"ハート x3\"", screens[4]);
            Assert.DoesNotContain("InsectStoryDialog", screens[5]);
        }

        [Fact]
        public void EnemyEventChoiceSucceedsAndTheInsectSurvives()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // An enemy event with a 60% survival rate and 5 hearts for help; its 5 hearts appear
            // in the third choice's text.
            run.Edit("games/allInfo", content => content["userFarmInsect"]["insectEvent"] = JsonNode.Parse(
                "{\"id\":9,\"name\":\"オオカマキリ\",\"type\":1,\"imageParams\":1,\"aliveRate\":60,\"useHeartForHelp\":5}"));
            // The seven-second wait lets the event dialog open. Forward2 is the second choice,
            // sent as {"choice":2}.
            string output = run.Play("wait 7", "screen", "tap InsectEventDialog.OnClickForward2Button", "wait 1", "screen", "tap CommonDialog.OnClickOkButton", "wait 15", "screen",
                "tap GetRewardDialog.OnClickOkButton", "wait 1", "tap InsectEventResultDialog.OnClickOkButton", "wait 3");
            string[] screens = output.Split("> screen");

            Assert.Contains("titleText \"天敵出現!!\"", screens[1]);
            Assert.Contains("enemyNameText \"オオカマキリ\"", screens[1]);
            Assert.Contains("InsectImageOokamakiri", screens[1]);
            Assert.Contains("successRateText \"60%\"", screens[1]);
            Assert.Contains("heartText \"12\"", screens[1]);
            Assert.Contains("forward3ButtonDetailText \"確実に生存率大up\\nハートが5減る\"", screens[1]);
            Assert.Equal("{\"choice\":2}", run.Requests[1].Body);
            Assert.Contains("messageText \"作戦成功！\\n\\nこちらの勢いに、敵がひるんだ！\"", screens[2]);
            // After the successful choice, the rate shown rises from 60% to 80%.
            Assert.Contains("successRateText \"80%\"", screens[3]);
            Assert.Contains("messageText \"カブトムシ\\nは天敵の襲来を乗り切った！\"", screens[3]);
            Assert.Contains("successText", screens[3]);
            Assert.Equal(new[] { "games/allInfo", "insects/executeEvent", "games/allInfo" }, run.Paths());
        }

        [Fact]
        public void DisasterEventCyclesItsFrames()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // For a disaster event only the image folder prefix is checked, not a single frame.
            run.Edit("games/allInfo", content => content["userFarmInsect"]["insectEvent"] = JsonNode.Parse(
                "{\"id\":12,\"name\":\"大雨\",\"type\":2,\"imageParams\":1,\"aliveRate\":40,\"useHeartForHelp\":5}"));
            string output = run.Play("wait 7", "screen");

            Assert.Contains("titleText \"災害発生!!\"", output);
            Assert.Contains("disasterImage <Textures/Disaster/1/", output);
            Assert.Contains("successRateText \"40%\"", output);
        }

        [Fact]
        public void StarvationEndsWithTheInsectsDeath()
        {
            using GameRun run = GameRun.ReturningPlayer();
            run.Edit("games/allInfo", content => content["userFarmInsect"]["insectEvent"] = JsonNode.Parse(
                "{\"id\":20,\"name\":\"えさ切れ\",\"type\":3,\"imageParams\":0,\"aliveRate\":0,\"useHeartForHelp\":0}"));
            // The event reply is made fatal, with a failed choice and an insect that does not
            // survive.
            run.Edit("insects/executeEvent", content => { content["alive"] = false; content["isChoiceSuccess"] = false; });
            string output = run.Play("wait 7", "screen", "tap InsectEventDialog.OnClickForwardButton", "wait 15", "screen",
                "tap GetRewardDialog.OnClickOkButton", "wait 1", "tap InsectEventResultDialog.OnClickOkButton", "wait 1", "screen");
            string[] screens = output.Split("> screen");

            Assert.Contains("titleText \"異常アリ!!\"", screens[1]);
            Assert.Contains("forwardButtonText \"進む\"", screens[1]);
            Assert.Contains("failedText \"餓死…\"", screens[2]);
            Assert.Contains("messageText \"カブトムシ\\nは死んでしまった…\"", screens[2]);
            Assert.Contains("angelImage", screens[2]);
            // After the death, the final screen holds a common dialog.
            Assert.Contains("CommonDialog", screens[3]);
        }

        [Fact]
        public void TooManyTapsOnAQuietInsectRegisterAnEvent()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The register reply's event type is set to 99.
            run.Edit("insects/registerEvent", content => content["userFarmInsect"]["insectEvent"]["type"] = 99);
            // Ten balloon taps half a second apart give five seconds of tapping on a quiet insect.
            string[] taps = Enumerable.Range(0, 10).SelectMany(i => new[] { "tap ConfortableButton#0.OnClickButton", "wait 0.5" }).ToArray();
            string output = run.Play(new[] { "wait 2" }.Concat(taps).Concat(new[] { "wait 7", "screen" }).ToArray());

            // Only one event is registered for all the taps, and the event dialog opens.
            Assert.Equal(new[] { "games/allInfo", "insects/registerEvent" }, run.Paths());
            Assert.Equal("{\"typeId\":99}", run.Requests[1].Body);
            Assert.Contains("InsectEventDialog", output);
        }
    }
}
