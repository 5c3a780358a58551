/*
 * Tests that ConnectionTest reports its progress through ConnectionUpdate, once against a local
 * HttpListener that answers "pong" and once against a port where nothing listens. Each test sets
 * OBRABEX_SERVICE_URL to a loopback port from FreePort before creating the ConnectionTest. RunTest
 * then starts the run, pumps Windows Forms messages until a state other than Connecting arrives,
 * and returns the states in the order they came.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class ConnectionTestTests
    {
        private static int FreePort()
        {
            // Binding to port 0 makes the OS pick an unused port; the listener is stopped at once,
            // so the number is free for the test's own listener or left with nothing on it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static List<TestConnectionState> RunTest(ConnectionTest test, bool secondRunRefused)
        {
            var states = new List<TestConnectionState>();
            var done = new ManualResetEvent(false);
            // States are added under a lock, and the first state other than Connecting sets done,
            // which ends the wait below.
            test.ConnectionUpdate += s => { lock (states) states.Add(s); if (s != TestConnectionState.Connecting) done.Set(); };
            Assert.True(test.Run());
            // A second Run while the first is still in progress must be refused.
            if (secondRunRefused)
                Assert.False(test.Run());
            var until = DateTime.Now.AddSeconds(20);
            // The wait is at most 20 seconds in 10 ms slices, with DoEvents between slices; after
            // the deadline it returns whatever states arrived, and the caller's assertion shows
            // what was missing.
            while (!done.WaitOne(10) && DateTime.Now < until)
                Application.DoEvents();
            return states;
        }

        [Fact]
        public void ReportsConnectingThenConnectedWhenTheServiceAnswers()
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string auth = null, path = null;
            // Only one request is answered, because BeginGetContext is called once; its
            // Authorization header and path are kept for the asserts.
            listener.BeginGetContext(ar =>
            {
                var context = listener.EndGetContext(ar);
                auth = context.Request.Headers["Authorization"];
                path = context.Request.Url.AbsolutePath;
                var body = Encoding.ASCII.GetBytes("pong");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            Environment.SetEnvironmentVariable("OBRABEX_SERVICE_URL", "http://127.0.0.1:" + port + "/");
            try
            {
                var states = RunTest(new ConnectionTest(), true);
                Assert.Equal(new[] { TestConnectionState.Connecting, TestConnectionState.Connected }, states.ToArray());
                Assert.Equal("/ping", path);
                // The expected header is Basic authentication's Base64 of user:password, here
                // anonymous@user and anonymous.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("anonymous@user:anonymous")), auth);
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void ReportsFailedWithTheReasonWhenNothingListens()
        {
            // A fresh port with nothing on it, so the request fails and Failed must follow
            // Connecting.
            Environment.SetEnvironmentVariable("OBRABEX_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/");
            var test = new ConnectionTest();
            var states = RunTest(test, false);
            Assert.Equal(new[] { TestConnectionState.Connecting, TestConnectionState.Failed }, states.ToArray());
            Assert.IsType<WebException>(test.ConnectionException);
        }
    }
}
