// Stand-in for the game server, on 127.0.0.1 only. It keeps no game state and computes nothing:
// each POST json/... path is answered with the JSON file of the same path in a data folder
// (json/mushiikusei/games/allInfo -> <data>/json/mushiikusei/games/allInfo.json); a missing file
// is an error reply (404). guests/start and guests/login also send a new token in the
// light1-token header. Each request's path, token and body is printed and kept.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public sealed record ReceivedRequest(string Path, string Token, string Body);

    public sealed class GameServerStandIn : IDisposable
    {
        const string TokenHeader = "light1-token";

        readonly HttpListener listener = new HttpListener();
        readonly string dataDir;
        readonly TextWriter log;
        readonly List<ReceivedRequest> requests = new List<ReceivedRequest>();
        int issuedTokens;

        public GameServerStandIn(string dataDir, TextWriter log, int port = 0)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            this.log = log;
            if (port == 0) { port = FreePort(); }
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        public List<ReceivedRequest> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string token = context.Request.Headers[TokenHeader] ?? string.Empty;
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
            lock (requests)
            {
                requests.Add(new ReceivedRequest(path, token, body));
                log.WriteLine("[server] " + context.Request.HttpMethod + " " + path + " token=" + token + " body=" + body);
            }

            string file = Path.GetFullPath(Path.Combine(dataDir, path + ".json"));
            HttpListenerResponse response = context.Response;
            byte[] reply;
            if (context.Request.HttpMethod == "POST" && file.StartsWith(dataDir + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                if (path.EndsWith("guests/start") || path.EndsWith("guests/login"))
                {
                    response.Headers[TokenHeader] = "token-" + Interlocked.Increment(ref issuedTokens) + "-" + Guid.NewGuid().ToString("N");
                }
                response.ContentType = "application/json";
                reply = File.ReadAllBytes(file);
            }
            else
            {
                response.StatusCode = 404;
                reply = Encoding.UTF8.GetBytes("no reply file for " + path);
            }
            response.ContentLength64 = reply.Length;
            response.OutputStream.Write(reply, 0, reply.Length);
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Program
    {
        // GameServerStandIn [--data DIR] [--port N]
        public static int Main(string[] args)
        {
            string data = "stubs/Server/data";
            int port = 8080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") { data = args[i + 1]; }
                else if (args[i] == "--port") { port = int.Parse(args[i + 1]); }
            }
            using (GameServerStandIn server = new GameServerStandIn(data, Console.Out, port))
            {
                Console.WriteLine("Game server stand-in on " + server.Address + " with data from " + Path.GetFullPath(data));
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
