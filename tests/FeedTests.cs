using System.Text.Json.Nodes;
using Tests.Support;
using Xunit;

namespace Tests
{
    // Setting a feed, buying with coins or by purchase, finishing a remaining purchase, and the feed tutorial.
    public class FeedTests
    {

        /// <summary>
        /// These steps open the feed dialog on the farm. OpenShop continues them with a tap on the
        /// shop tab.
        /// </summary>
        static readonly string[] OpenFeed = { "wait 2", "tap GameFeedInfo.OnClickFeedButton", "wait 1" };
        static readonly string[] OpenShop = OpenFeed.Concat(new[] { "tap FeedDialog.OnClickShopTabButton" }).ToArray();

        [Fact]
        public void SettingAFeedWhileOneRunsAsksFirstThenSendsItAndReloads()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Row #1 is set while the jelly is still running, so a confirm dialog comes first.
            // Only the yes tap sends setFeed.
            string output = run.Play(OpenFeed.Concat(new[] { "screen", "tap FeedSetListItem#1.OnClickSetButton", "wait 1", "screen",
                "tap ConfirmDialog.OnClickYesButton", "wait 3" }).ToArray());

            // The tab being shown is printed disabled: setTabButton while the set list is up,
            // shopTabButton after the shop tab is tapped.
            Assert.Contains("setTabButton (disabled)", output);
            // The regex fixes the order of one row's fields: name, description, effect time,
            // growth speed, count. The basic jelly shows an unlimited (∞) count.
            Assert.Matches("itemNameText \"昆虫ゼリー\"\\n\\s+descriptionText \"もっとも基本的なえさ。\"\\n\\s+effectTimeText \"3時間\"\\n\\s+growthSpeedText \"100%\"\\n\\s+havingNumText \"所持数：∞\"", output);
            // The (.*\n){3} skips the three middle fields of the banana row, so only its name and
            // its count of 3 are checked.
            Assert.Matches("itemNameText \"完熟バナナ\"\\n(.*\\n){3}\\s+havingNumText \"所持数：3\"", output);
            Assert.Contains("messageText \"昆虫ゼリーがまだ残っています。\\n\\n今セットしているえさを捨てて、新しいえさをセットしますか？\"", output);
            // Opening the dialog fetches the shop list. After setFeed, allInfo is requested again
            // to reload the farm.
            Assert.Equal(new[] { "games/allInfo", "shops/getList", "games/setFeed", "games/allInfo" }, run.Paths());
            Assert.Equal("{\"feedItemId\":201}", run.Requests[2].Body);
        }

        [Fact]
        public void BuyingWithCoinsShowsThePurchaseAndUpdatesCoinsAndStock()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Row #0 is bought with coins and the result dialog is confirmed. One dump is taken
            // before, during and after.
            string output = run.Play(OpenShop.Concat(new[] { "wait 1", "screen",
                "tap FeedShopListItem#0.OnClickBuyPointButton", "wait 1", "screen", "tap CommonDialog.OnClickOkButton", "wait 1", "screen" }).ToArray());
            string[] screens = output.Split("> screen");

            Assert.Contains("shopTabButton (disabled)", screens[1]);
            // The coin button of row #0 shows a price of 100.
            Assert.Matches("buyPointButton\\n\\s+pointPriceText \"100\"", screens[1]);
            Assert.Contains("purchasePriceText \"¥120\"", screens[1]);
            Assert.Equal("{\"shopFeedItemId\":301}", run.Requests[2].Body);
            Assert.Contains("messageText \"<color=#FF4008FF>完熟バナナx3</color>\\n\\nを購入した！\"", screens[2]);
            // The coins go from 500 to 400 (500 − 100). The stock in the set list goes from 3 to 6
            // because the purchase is banana x3.
            Assert.Contains("coinText \"400\"", screens[2]);
            Assert.Contains("havingNumText \"所持数：6\"", screens[3]);
        }

        [Fact]
        public void CoinButtonIsDisabledWhenTheCoinsDoNotReach()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // With 200 coins, the 100-coin row stays enabled and the 300-coin row is printed
            // disabled.
            run.Edit("games/allInfo", content => content["user"]["coin"] = 200);
            string output = run.Play(OpenShop.Concat(new[] { "screen" }).ToArray());

            Assert.Matches("buyPointButton\\n\\s+pointPriceText \"100\"", output);
            Assert.Matches("buyPointButton \\(disabled\\)\\n\\s+pointPriceText \"300\"", output);
        }

        [Fact]
        public void PurchaseIsDeclinedByTheStore()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // Row #2 is bought through the store, and the store declines here.
            string output = run.Play(OpenShop.Concat(new[] { "tap FeedShopListItem#2.OnClickBuyPurchaseButton", "wait 1", "screen",
                "tap CommonDialog.OnClickOkButton", "tap FeedDialog.OnClickCloseButton", "wait 1", "screen" }).ToArray());

            Assert.Contains("Purchase: mushi.feed1_single (declined)", output);
            Assert.Contains("購入処理に失敗しました。", output);
            // No tap may be refused: after the failure, the OK and close taps must still work and
            // the dialog must go.
            Assert.DoesNotContain("tap refused", output);
            Assert.DoesNotContain("FeedDialog", output.Split("> screen")[2]);
            // A declined purchase must send neither a receipt nor a buy.
            Assert.DoesNotContain(run.Paths(), p => p == "shops/buy" || p == "billings/saveReceipt");
        }

        [Fact]
        public void PaidPurchaseSavesTheReceiptBuysAndConfirms()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // The buy reply's target becomes a copy of shop item index 2. DeepClone is needed
            // because a System.Text.Json node can belong to only one parent.
            run.Edit("shops/buy", content => content["targetShopFeedItem"] = content["shopFeedItems"][2].DeepClone());
            run.AnswerPaid = true;
            string output = run.Play(OpenShop.Concat(new[] { "tap FeedShopListItem#2.OnClickBuyPurchaseButton", "wait 2", "screen" }).ToArray());

            // A paid purchase saves the receipt first and buys second.
            Assert.Equal(new[] { "games/allInfo", "shops/getList", "billings/saveReceipt", "shops/buy" }, run.Paths());
            Assert.Contains("\"productId\":\"mushi.feed1_single\"", run.Requests[2].Body);
            // The receipt's option carries the shop item id as a string ("303"), the same id the
            // buy sends as a number.
            Assert.Contains("\"option\":\"303\"", run.Requests[2].Body);
            Assert.Equal("{\"shopFeedItemId\":303}", run.Requests[3].Body);
            Assert.Contains("を購入した！", output);
            // A finished purchase leaves the pending shop-item pref at 0.
            Assert.Equal(0, run.SavedPrefs()["USER_PurchaseShopFeedItemId"].GetInt32());
        }

        [Fact]
        public void AlreadyProcessedPurchaseFinishesTheFeedPurchase()
        {
            using GameRun run = GameRun.ReturningPlayer();
            run.AnswerPaid = true;
            // The buy reply is made an error with code 9005 and an already-processed message.
            run.Reply("shops/buy", new { }, 9005, "処理済みです。");
            string output = run.Play(OpenShop.Concat(new[] { "tap FeedShopListItem#2.OnClickBuyPurchaseButton", "wait 2", "screen" }).ToArray());

            Assert.DoesNotContain("[exception]", output);
            Assert.Equal(0, run.SavedPrefs()["USER_PurchaseShopFeedItemId"].GetInt32());
            // That error must still end the purchase: no exception, pref back to 0, feed dialog
            // closed.
            Assert.DoesNotContain("FeedDialog", output.Split("> screen")[1]);
        }

        [Fact]
        public void RemainingPurchaseIsFinishedThroughTheRestore()
        {
            using GameRun run = GameRun.ReturningPlayer();
            // A product is left unfinished in the store before the run, so the new purchase meets
            // it instead of starting.
            run.PendingPurchase = "mushi.release_insect";
            string output = run.Play(OpenShop.Concat(new[] { "tap FeedShopListItem#2.OnClickBuyPurchaseButton", "wait 1", "screen",
                "tap CommonDialog.OnClickOkButton", "wait 2", "screen" }).ToArray());
            string[] screens = output.Split("> screen");

            Assert.Contains("未完了の購入処理が残っています。", screens[1]);
            // After the first two requests, the leftover purchase is settled by a receipt save and
            // then a restore for that product id.
            Assert.Equal(new[] { "billings/saveReceipt", "billings/restore" }, run.Paths().Skip(2));
            Assert.Equal("{\"productId\":\"mushi.release_insect\"}", run.Requests[3].Body);
            Assert.Contains("未完了の購入分\\n\\n<color=#ff4040>飼育キットチケットx1</color>\\n\\nを付与しました！", screens[2]);
            // The tickets go from 2 to 3, matching the restored item's x1.
            Assert.Contains("ticketNumText \"3\"", screens[2]);
        }

        [Fact]
        public void FirstFeedTutorialLeadsToTheTutorialFoodAndSetsIt()
        {
            using GameRun run = new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 40 });
            run.Edit("games/allInfo", content => { content["user"]["tutorialStep"] = 40; content["userFarmStatus"]["feedItem"] = new JsonObject(); });
            // The sequence is: 8 story pages, then the feed button, 5 pages, the shop tab, 3
            // pages, a coin buy of row #0, one page, and finally setting row #1.
            string output = run.Play(new[] { "wait 2" }.Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 8))
                .Concat(new[] { "wait 1", "screen", "tap GameFeedInfo.OnClickFeedButton", "wait 1" })
                .Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 5)).Concat(new[] { "wait 1", "screen", "tap FeedDialog.OnClickShopTabButton", "wait 1" })
                .Concat(Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 3)).Concat(new[] { "wait 1", "screen",
                "tap FeedShopListItem#0.OnClickBuyPointButton", "wait 1", "tap CommonDialog.OnClickOkButton", "wait 1", "tap StoryBaloonDialog.OnClickNext", "wait 1", "screen",
                "tap FeedDialog.OnClickSetTabButton", "tap FeedSetListItem#1.OnClickSetButton", "wait 3" }).ToArray());
            string[] screens = output.Split("> screen");

            Assert.Contains("feedArrowImageGroupObj", screens[1]);
            Assert.Contains("shopTabGuideArrowImageGroupObj", screens[2]);
            // During the tutorial the jelly's set button is printed disabled. The (.*\n){4} skips
            // the four lines between name and button.
            Assert.Matches("itemNameText \"昆虫ゼリー\"\\n(.*\\n){4}\\s+setButton \\(disabled\\)", screens[2]);
            Assert.Matches("itemNameText \"高級樹液x1\"\\n(.*\\n){4}\\s+buyPointButton \\(disabled\\)", screens[3]);
            // Only the banana x3 row has an enabled coin button. The guide arrow follows it, while
            // the sap row's coin button is disabled.
            Assert.Matches("itemNameText \"完熟バナナx3\"\\n(.*\\n){4}\\s+buyPointButton\\n(.*\\n)*?\\s+guideArrowImageGroupObj", screens[3]);
            // Close is printed disabled while the tutorial points at the set tab.
            Assert.Contains("closeButton (disabled)", screens[4]);
            Assert.Contains("setTabGuideArrowImageGroupObj", screens[4]);
            // The tutorial purchase sends shops/buy before setFeed, and setFeed sends item 201.
            Assert.Equal(new[] { "shops/buy", "games/setFeed", "games/allInfo" }, run.Paths().Skip(2));
            Assert.Equal("{\"feedItemId\":201}", run.Requests[3].Body);
        }
    }
}
