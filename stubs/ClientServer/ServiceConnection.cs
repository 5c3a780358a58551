// Stand-in for Obrabex.Sdx.ClientServer.CSLib's ServiceConnection (the client of the Obrabex
// service, which can't be had here). Ping does a real round trip: an HTTP GET of the service's
// ping address with the credentials, throwing when the service can't be reached or refuses.
// A null server means the address in the environment variable OBRABEX_SERVICE_URL, or
// http://localhost:8808/ when it is unset; stubs/Service is a service that answers it.
using System;
using System.IO;
using System.Net;
using System.Text;
using Obrabex.Common.Crypto;

namespace Obrabex.Sdx.ClientServer.CSLib
{
    public class ServiceConnection : IDisposable
    {
        private readonly Uri _server;
        private readonly string _user;
        private readonly Secret _password;

        public ServiceConnection(string server, string user, Secret password)
        {
            if (user == null) throw new ArgumentNullException("user");
            if (password == null) throw new ArgumentNullException("password");
            if (server == null)
                server = Environment.GetEnvironmentVariable("OBRABEX_SERVICE_URL");
            if (string.IsNullOrEmpty(server))
                server = "http://localhost:8808/";
            _server = new Uri(server);
            _user = user;
            _password = password;
        }

        /// <summary>
        /// Asks the service to answer; throws a WebException when it can't be reached or refuses
        /// the credentials.
        /// </summary>
        public void Ping()
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(_server, "ping"));
            request.Timeout = 10000;
            request.Proxy = null;
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password.Reveal()));
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                if (reader.ReadToEnd().Trim() != "pong")
                    throw new WebException("The service did not answer the ping", WebExceptionStatus.ProtocolError);
            }
        }

        public void Dispose()
        {
            _password.Dispose();
        }
    }
}
