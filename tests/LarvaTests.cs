/*
 * Checks the larva list on a farm with no insects: releasing a larva by ticket or by in-app
 * purchase, breeding it, and how the tutorial step changes the buttons, the guide arrows and the
 * saved status. Each test starts from EmptyFarm, edits the canned replies and plays a script. It
 * then splits the output at each screen dump so that screens can be checked one at a time;
 * screens[0] holds everything before the first dump.
 */
using System.Text.Json.Nodes;
using Tests.Support;
using Xunit;

namespace Tests
{
    // Choosing a larva, releasing it with a ticket or a purchase, starting to breed; the first tutorial steps.
    public class LarvaTests
    {
        /// <summary>
        /// Builds a run with the prefs of a logged-in player at the given tutorial step and an
        /// allInfo reply with empty own and friend insect maps. The default of 999 is the status
        /// the name-registration test expects once the tutorial ends.
        /// </summary>
        static GameRun EmptyFarm(int tutorialStep = 999)
        {
            GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = tutorialStep, USER_NoticeVersion = 0, USER_ReviewRequest = 1 });
            // Edit returns the GameRun, so the edited run can be returned directly.
            return run.Edit("games/allInfo", content =>
            {
                content["userFarmInsect"] = new JsonObject();
                content["friendUserFarmInsect"] = new JsonObject();
                content["user"]["tutorialStep"] = tutorialStep;
            });
        }

        /// <summary>
        /// Repeats one tap command count times; for example, Taps("X", 2) gives two "tap X"
        /// entries.
        /// </summary>
        static string[] Taps(string target, int count)
        {
            return Enumerable.Repeat("tap " + target, count).ToArray();
        }

        [Fact]
        public void TicketReleaseInTheTutorialFollowsTheFirstSteps()
        {
            using GameRun run = EmptyFarm(10);
            // Empties releasedInsectIds in the larva list reply before the tutorial release.
            run.Edit("insects/getLarvaList", content => content["releasedInsectIds"] = new JsonArray());
            // The story tap counts are two, then five before the list is checked, then two after
            // the release. Changing a story's length shifts every later screen index.
            string output = run.Play(new[] { "wait 2" }.Concat(Taps("StoryBaloonDialog.OnClickNext", 2)).Concat(new[] { "wait 1" })
                .Concat(Taps("StoryBaloonDialog.OnClickNext", 5)).Concat(new[] { "wait 1", "screen",
                "tap InsectLarvaListItem#0.OnClickReleaseTicketButton", "wait 1", "screen", "tap ConfirmDialog.OnClickYesButton", "wait 1", "screen" })
                .Concat(Taps("StoryBaloonDialog.OnClickNext", 2)).Concat(new[] { "wait 8", "screen" }).ToArray());
            string[] screens = output.Split("> screen");

            // At step 10 only the first item's ticket button is active and has the guide arrow.
            // Two other ticket buttons and the close button are disabled.
            Assert.Matches("releaseTicketButton\\n\\s+releaseTicketPriceText \"1\"\\n\\s+releaseGuideArrowImageGroupObj", screens[1]);
            Assert.Equal(2, screens[1].Split("releaseTicketButton (disabled)").Length - 1);
            Assert.Contains("closeButton (disabled)", screens[1]);
            Assert.Contains("messageText \"飼育キットチケットx1\\n\\nを使って虫を解放しますか？\"", screens[2]);
            Assert.Equal("{\"insectId\":1}", run.Requests.Single(r => r.Path.EndsWith("insects/release")).Body);
            // A release during the tutorial moves the saved status from 10 to 30.
            Assert.Equal(30, run.SavedPrefs()["USER_TutorialStatus"].GetInt32());
            Assert.Contains("やったね！<color=#FF4008FF>虫が育てられるようになった</color>よ！", screens[3]);
            Assert.Contains("messageText \"カブトムシ\\nが育てられるようになった！\"", screens[3]);
            // The release dialog first appears without its ok button. After two story taps and the
            // wait, it shows the ok button along with the breed guide arrow.
            Assert.DoesNotContain("okButton", screens[3]);
            Assert.Contains("breedGuideArrowImageGroupObj", screens[4]);
            Assert.Contains("okButton", screens[4]);
            Assert.Matches("insectNameText \"カブトムシ\"\\n(.*\\n)*?\\s+breedButton", screens[4]);
        }

        [Fact]
        public void BreedingSendsTheInsectAndReloadsTheScene()
        {
            using GameRun run = EmptyFarm();
            string output = run.Play("wait 2", "tap StoryBaloonDialog.OnClickNext", "tap InsectLarvaListItem#0.OnClickBreedButton", "wait 1", "screen",
                "tap ConfirmDialog.OnClickYesButton", "wait 3");

            Assert.Contains("messageText \"カブトムシ\\n\\nを育てますか？\"", output);
            // The order is the first allInfo, the larva list, startBreed, then allInfo again. The
            // scene line appears twice because the scene reloads after breeding.
            Assert.Equal(new[] { "games/allInfo", "insects/getLarvaList", "insects/startBreed", "games/allInfo" }, run.Paths().Take(4));
            Assert.Equal("{\"insectId\":1}", run.Requests[2].Body);
            Assert.Equal(2, output.Split("Scene: Game").Length - 1);
        }

        [Fact]
        public void PurchaseReleaseIsDeclinedByTheStoreAndReleasesNothing()
        {
            using GameRun run = EmptyFarm();
            // Empties userItems before the purchase release.
            run.Edit("games/allInfo", content => content["userItems"] = new JsonArray());
            string output = run.Play("wait 2", "tap StoryBaloonDialog.OnClickNext", "wait 1", "screen",
                "tap InsectLarvaListItem#1.OnClickReleasePurchaseButton", "wait 1", "screen",
                "tap CommonDialog.OnClickOkButton", "tap InsectLarvaListDialog.OnClickCloseButton", "wait 1", "screen");

            Assert.Contains("releasePurchasePriceText \"¥120\"", output);
            // The store declines by default, because AnswerPaid is not set. The failure message
            // appears, and after ok and close the third screen has no larva dialog. Neither a
            // receipt nor a release is sent.
            Assert.Contains("Purchase: mushi.release_insect (declined)", output);
            Assert.Contains("購入処理に失敗しました。", output);
            Assert.DoesNotContain("tap refused", output);
            Assert.DoesNotContain("InsectLarvaListDialog", output.Split("> screen")[3]);
            Assert.DoesNotContain(run.Paths(), p => p == "insects/release" || p == "billings/saveReceipt");
        }

        [Fact]
        public void WithoutTheStoresProductThePurchasePriceIsUnknown()
        {
            using GameRun run = EmptyFarm();
            // With an empty releaseInsect product id, the price text falls back to dashes and the
            // purchase button is disabled.
            run.Edit("games/allInfo", content => { content["userItems"] = new JsonArray(); content["iapProductInfo"]["releaseInsect"] = ""; });
            string output = run.Play("wait 2", "screen");

            Assert.Contains("releasePurchasePriceText \"---\"", output);
            Assert.Contains("releasePurchaseButton (disabled)", output);
        }

        [Fact]
        public void PaidPurchaseSavesTheReceiptAndReleasesTheInsect()
        {
            using GameRun run = EmptyFarm();
            run.Edit("games/allInfo", content => content["userItems"] = new JsonArray());
            // Makes the store report a paid purchase instead of the declined default.
            run.AnswerPaid = true;
            string output = run.Play("wait 2", "tap StoryBaloonDialog.OnClickNext", "wait 1",
                "tap InsectLarvaListItem#1.OnClickReleasePurchaseButton", "wait 2", "screen");

            // The receipt is saved before the release request. Its body names the product with
            // option "2", and the release then sends insectId 2.
            Assert.Equal(new[] { "games/allInfo", "insects/getLarvaList", "billings/saveReceipt", "insects/release" }, run.Paths());
            Assert.Contains("\"productId\":\"mushi.release_insect\"", run.Requests[2].Body);
            Assert.Contains("\"option\":\"2\"", run.Requests[2].Body);
            Assert.Equal("{\"insectId\":2}", run.Requests[3].Body);
            Assert.Contains("messageText \"モンシロチョウ\\nが育てられるようになった！\"", output);
            // The pending purchase pref is 0 after the release has gone through.
            Assert.Equal(0, run.SavedPrefs()["USER_PurchaseReleaseInsectId"].GetInt32());
        }

        [Fact]
        public void ReleaseAfterTheTutorialLeavesTheStatusAndTheListAsTheyWere()
        {
            using GameRun run = EmptyFarm();
            // Two releases after the tutorial: item #1 sends insectId 2 and item #2 sends insectId
            // 3, so the list index here is one below the id.
            string output = run.Play("wait 2", "tap StoryBaloonDialog.OnClickNext",
                "tap InsectLarvaListItem#1.OnClickReleaseTicketButton", "wait 1", "tap ConfirmDialog.OnClickYesButton", "wait 8", "tap InsectReleaseDialog.OnClickOkButton", "wait 1", "screen",
                "tap InsectLarvaListItem#2.OnClickReleaseTicketButton", "wait 1", "tap ConfirmDialog.OnClickYesButton", "wait 1", "screen");
            // The screen taken after the first release dialog is dismissed; it must show none of
            // the tutorial locks or arrows.
            string afterFirst = output.Split("> screen")[1];

            // A release after the tutorial leaves the saved status at 999.
            Assert.Equal(999, run.SavedPrefs()["USER_TutorialStatus"].GetInt32());
            Assert.DoesNotContain("breedGuideArrowImageGroupObj", afterFirst);
            Assert.DoesNotContain("closeButton (disabled)", afterFirst);
            Assert.DoesNotContain("releaseTicketButton (disabled)", afterFirst);
            Assert.Equal(new[] { "{\"insectId\":2}", "{\"insectId\":3}" }, run.Requests.Where(r => r.Path.EndsWith("insects/release")).Select(r => r.Body));
            Assert.Contains("messageText \"トノサマバッタ\\nが育てられるようになった！\"", output);
        }
    }
}
