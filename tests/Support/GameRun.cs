// Runs the start (player/) as its user starts it, in a fresh load context (fresh static state,
// as a new app process), against the game server stand-in on 127.0.0.1 with the test's own data
// folder and PlayerPrefs file; gives what was printed and what the server received.
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Text.Json;
using GameServer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    /// <summary>
    /// Each instance owns a private temporary folder holding a copy of the bundled data. Reply,
    /// Edit, NoReply and Prefs shape that folder before Play runs the game against it. Requests,
    /// Paths and SavedPrefs read the results afterwards, and Dispose removes the folder. Tests run
    /// one at a time because Play swaps the process-wide Console.Out.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        static readonly string BaseDir = AppContext.BaseDirectory;

        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so every run gets its own
        /// folder and runs cannot see each other's files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mushi-test-" + Guid.NewGuid().ToString("N"));
        public string DataDir { get { return Path.Combine(Dir, "data"); } }
        public string PrefsFile { get { return Path.Combine(Dir, "prefs.json"); } }
        public bool AnswerPaid;
        public string PendingPurchase;

        public GameRun()
        {
            // The defaults are copied so edits never touch the shared data. File.Copy would throw
            // on an existing target, which a fresh folder rules out.
            CopyDirectory(Path.Combine(BaseDir, "data"), DataDir);
            // The farm's feed was set ten minutes ago, whenever the test runs.
            long tenMinutesAgo = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600;
            // This must follow the copy, because Edit reads the copied file and throws if it is
            // absent.
            Edit("games/allInfo", content =>
            {
                content["userFarmStatus"]["feedTime"] = tenMinutesAgo;
                content["userFarmInsect"]["feedStartTime"] = tenMinutesAgo;
            });
        }

        /// <summary>A player past the tutorial who has seen the notice and answered the review request.</summary>
        public static GameRun ReturningPlayer()
        {
            return new GameRun().Prefs(new { USER_UserToken = "tok-1", USER_TutorialStatus = 999, USER_NoticeVersion = 0, USER_ReviewRequest = 1 });
        }

        /// <summary>Replaces (or adds) the reply of one endpoint, e.g. "games/allInfo", with the content given.</summary>
        public GameRun Reply(string endpoint, object content, int errorCode = 0, string errorString = "")
        {
            // Slashes in the endpoint become subfolders, so "games/allInfo" maps to
            // data/json/mushiikusei/games/allInfo.json. Its folder is created in case the endpoint
            // is new.
            string path = Path.Combine(DataDir, "json/mushiikusei", endpoint + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Property names of the anonymous types are kept as written, giving
            // {"error":{"errorCode":0,"errorString":""},"content":...} with the defaults.
            File.WriteAllText(path, JsonSerializer.Serialize(new { error = new { errorCode, errorString }, content }));
            return this;
        }

        /// <summary>Edits the default reply of an endpoint.</summary>
        public GameRun Edit(string endpoint, Action<System.Text.Json.Nodes.JsonNode> edit)
        {
            string path = Path.Combine(DataDir, "json/mushiikusei", endpoint + ".json");
            var node = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(path));
            // The callback mutates the parsed tree in place, and the whole tree, not just
            // "content", is written back.
            edit(node["content"]);
            File.WriteAllText(path, node.ToJsonString());
            return this;
        }

        public GameRun NoReply(string endpoint)
        {
            File.Delete(Path.Combine(DataDir, "json/mushiikusei", endpoint + ".json"));
            return this;
        }

        public GameRun Prefs(object prefs)
        {
            // This replaces the whole prefs file. Anonymous property names become keys, so
            // ReturningPlayer writes "USER_TutorialStatus":999 among others.
            File.WriteAllText(PrefsFile, JsonSerializer.Serialize(prefs));
            return this;
        }

        public Dictionary<string, JsonElement> SavedPrefs()
        {
            // Values stay JsonElement, so a test can check the saved kind, such as number versus
            // string.
            return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PrefsFile));
        }

        /// <summary>
        /// Empty until the first Play, then replaced at the end of each successful Play.
        /// </summary>
        public List<ReceivedRequest> Requests { get; private set; } = new List<ReceivedRequest>();

        /// <summary>Starts the game with these commands as its input; returns all it printed.</summary>
        public string Play(params string[] commands)
        {
            StringWriter output = new StringWriter();
            // The server and the game both write here, so their lines interleave in one locked
            // stream.
            TextWriter synchronizedOutput = TextWriter.Synchronized(output);
            TextWriter console = Console.Out;
            // A new context per Play gives the game fresh static state each time.
            RunContext context = new RunContext();
            using (GameServerStandIn server = new GameServerStandIn(DataDir, synchronizedOutput))
            {
                try
                {
                    Console.SetOut(synchronizedOutput);
                    Assembly player = context.LoadFromAssemblyPath(Path.Combine(BaseDir, "Player.dll"));
                    // UnityEngine resolves inside the same context, so the test flags set below
                    // reach the copy Player itself uses.
                    Type store = context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Purchasing.UnityPurchasing");
                    store.GetMethod("AnswerPaidForTest").Invoke(null, new object[] { AnswerPaid });
                    store.GetMethod("PendingPurchaseForTest").Invoke(null, new object[] { PendingPurchase });
                    string[] args = { "--server", server.Address, "--prefs", PrefsFile, "--log" };
                    // Commands joined by "\n" become the game's input lines, and Run is static,
                    // hence the null target.
                    player.GetType("Player.Program").GetMethod("Run").Invoke(null, new object[] { args, new StringReader(string.Join("\n", commands)) });
                }
                finally
                {
                    // This runs even if Run throws, so later tests keep the real console and the
                    // context can be collected.
                    Console.SetOut(console);
                    context.Unload();
                }
                // This is read while the server is still open. If Run threw, it is skipped and
                // Requests keeps its earlier value.
                Requests = server.Requests;
            }
            return output.ToString();
        }

        public List<string> Paths()
        {
            // This removes the prefix wherever it appears, so paths compare with the names given
            // to Reply.
            return Requests.Select(r => r.Path.Replace("json/mushiikusei/", "")).ToList();
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        static void CopyDirectory(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        sealed class RunContext : AssemblyLoadContext
        {
            /// <summary>
            /// Only these are loaded anew. Any other name returns null and falls back to the
            /// default context shared with the test.
            /// </summary>
            static readonly string[] Fresh = { "Player", "Assembly-CSharp", "UnityEngine", "GameServerStandIn" };

            /// <summary>
            /// This must be collectible, or Unload in Play would throw.
            /// </summary>
            public RunContext() : base(isCollectible: true) { }

            protected override Assembly Load(AssemblyName name)
            {
                return Fresh.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(BaseDir, name.Name + ".dll")) : null;
            }
        }
    }
}
