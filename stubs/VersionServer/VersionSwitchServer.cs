// Stand-in for the game's version-switch server (not reachable here): a plain HTTP server on
// 127.0.0.1 that answers HttpPost's request (name, version, platform) with the switch value it
// was started with. HttpPost reaches it through the setting VERSION_SWITCH_URL.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace VersionServer
{
    public class VersionSwitchServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public string SwitchValue { get; set; }
        public string Url { get; private set; }
        public List<string> Requests { get; } = new List<string>();

        public VersionSwitchServer(string switchValue)
        {
            SwitchValue = switchValue;
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The address HttpPost puts its query after.
            Url = "http://127.0.0.1:" + port + "/Game/game?";
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var q = ctx.Request.QueryString;
                lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
                bool known = ctx.Request.Url.AbsolutePath == "/Game/game"
                    && q["name"] != null && q["version"] != null && q["platform"] != null;
                byte[] body = Encoding.UTF8.GetBytes(known ? SwitchValue : "unknown request");
                ctx.Response.StatusCode = known ? 200 : 404;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
