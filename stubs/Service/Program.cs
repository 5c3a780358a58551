// Stand-in for the Obrabex service (a server that can't be had here): listens on this machine,
// on the port given as its argument (8808 by default), and answers GET /ping with "pong" when
// the request carries Basic credentials, 401 when it carries none.
// Start it with: mono stubs/Service/bin/Debug/net48/PingService.exe 8808
using System;
using System.Net;
using System.Text;

namespace Obrabex.Sdx.Stubs.Service
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8808;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Ping service listening on port " + port);
            while (true)
            {
                var context = listener.GetContext();
                var auth = context.Request.Headers["Authorization"];
                var response = context.Response;
                if (context.Request.Url.AbsolutePath != "/ping")
                    response.StatusCode = 404;
                else if (auth == null || !auth.StartsWith("Basic "))
                    response.StatusCode = 401;
                else
                {
                    var body = Encoding.ASCII.GetBytes("pong");
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }
        }
    }
}
