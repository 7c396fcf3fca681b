/*
 * Drives the intro scene in a GameRun with scripted taps, typing and waits, then checks the
 * printed screens, the request paths and bodies, and the saved prefs. Edit, Reply and NoReply
 * change the canned server replies, so each test calls them before Play.
 */
using Tests.Support;
using Xunit;

namespace Tests
{
    // The intro scene: starting as a new guest, logging in with an account code, and a failed request.
    public class IntroTests
    {
        /// <summary>
        /// Ten next-taps that step through the story after registering. They are concatenated with
        /// the other commands because Play is given a single string array here.
        /// </summary>
        static readonly string[] TenStoryPages = Enumerable.Repeat("tap StoryBaloonDialog.OnClickNext", 10).ToArray();

        [Fact]
        public void NewGuestSeesTheStoryRegistersAndMovesToTheFarm()
        {
            using GameRun run = new GameRun();
            // The saved USER_TutorialStatus is later compared with this tutorialStep of 10, so
            // both values must change together.
            run.Edit("games/allInfo", content => content["user"]["tutorialStep"] = 10);
            string output = run.Play(new[] { "screen", "tap IntroductionRoot.OnClickRegisterButton", "wait 1", "screen" }
                .Concat(TenStoryPages).Concat(new[] { "wait 3" }).ToArray());

            Assert.Contains("startButtonText \"スタート\"", output);
            Assert.Contains("[CloudImage]", output);
            Assert.Contains("虫が大好きな君。", output);
            Assert.Equal(new[] { "guests/start", "games/allInfo" }, run.Paths());
            // Registration sends a fixed userName with no input from the player.
            Assert.Equal("{\"userName\":\"---\"}", run.Requests[0].Body);
            string token = run.SavedPrefs()["USER_UserToken"].GetString();
            Assert.StartsWith("token-", token);
            Assert.Equal(10, run.SavedPrefs()["USER_TutorialStatus"].GetInt32());
            Assert.Contains("Scene: Game", output);
            // The allInfo call after registering must carry the token that registration saved
            // under USER_UserToken.
            Assert.Equal(token, run.Requests[1].Token);
        }

        [Fact]
        public void AccountCodeLoginSendsTheCodeAndShowsTheLoginStory()
        {
            using GameRun run = new GameRun();
            string output = run.Play("tap IntroductionRoot.OnClickLoginButton", "wait 1",
                "type LoginAccountDialog.loginIdInputField MUSHI1234", "type LoginAccountDialog.passcodeInputField 5678",
                "tap LoginAccountDialog.OnClickSendButton", "wait 1", "screen",
                "tap StoryBaloonDialog.OnClickNext", "tap StoryBaloonDialog.OnClickNext", "wait 3");

            Assert.Equal("guests/login", run.Paths()[0]);
            Assert.Equal("{\"loginId\":\"MUSHI1234\",\"passcode\":\"5678\"}", run.Requests[0].Body);
            Assert.Contains("おかえり、<color=#FF4008FF>ムシ太郎</color>！", output);
            Assert.StartsWith("token-", run.SavedPrefs()["USER_UserToken"].GetString());
            // Login is expected to save 999 without any edit to the allInfo reply. The register
            // test instead saves the edited step.
            Assert.Equal(999, run.SavedPrefs()["USER_TutorialStatus"].GetInt32());
            Assert.Contains("Scene: Game", output);
        }

        [Fact]
        public void WrongAccountCodeShowsTheServersMessageAndSavesNothing()
        {
            using GameRun run = new GameRun();
            // Replaces the guests/login reply with error code 2001 and a message, so the dialog
            // text checked below comes from this reply.
            run.Reply("guests/login", new { }, 2001, "引き継ぎIDまたはパスワードが違います。");
            string output = run.Play("tap IntroductionRoot.OnClickLoginButton", "wait 1",
                "type LoginAccountDialog.loginIdInputField WRONG", "type LoginAccountDialog.passcodeInputField 0000",
                "tap LoginAccountDialog.OnClickSendButton", "wait 1", "screen");

            Assert.Contains("CommonDialog [CommonDialog]", output);
            Assert.Contains("messageText \"引き継ぎIDまたはパスワードが違います。\"", output);
            // For this server error the dialog offers no retry, and no prefs file is written
            // because the login failed.
            Assert.DoesNotContain("リトライしますか", output);
            Assert.False(File.Exists(run.PrefsFile));
        }

        [Fact]
        public void EmptyAccountCodeIsNotSent()
        {
            using GameRun run = new GameRun();
            string output = run.Play("tap IntroductionRoot.OnClickLoginButton", "wait 1", "tap LoginAccountDialog.OnClickSendButton", "wait 1", "screen");

            // With both fields left empty, the send tap makes no request and shows the
            // missing-input message instead.
            Assert.Empty(run.Requests);
            Assert.Contains("入力されていない項目があります。", output);
        }

        [Fact]
        public void FailedRequestOffersARetryThatSendsItAgain()
        {
            using GameRun run = new GameRun();
            // Leaves guests/start unanswered, so the failure dialog shows code 404. Tapping yes
            // sends the same path a second time and the scene never changes.
            run.NoReply("guests/start");
            string output = run.Play(new[] { "tap IntroductionRoot.OnClickRegisterButton", "wait 1" }
                .Concat(TenStoryPages).Concat(new[] { "wait 1", "screen", "tap ConfirmDialog.OnClickYesButton", "wait 1" }).ToArray());

            Assert.Contains("通信に失敗しました。\\n(コード: 404)\\n\\nリトライしますか？", output);
            Assert.Equal(new[] { "guests/start", "guests/start" }, run.Paths());
            Assert.DoesNotContain("Scene: Game", output);
        }
    }
}
