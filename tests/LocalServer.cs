/*
 * Listens on a free loopback port and serves requests on a background thread. For each request it
 * reads the body, passes it to the handler, and writes the handler's bytes with an exact
 * Content-Length. Any exception during one exchange is caught, so the loop carries on. Dispose
 * sets the stop flag and closes the listener, which ends the blocked GetContext with an exception.
 * The thread then sees the flag and exits, and Join waits for that.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers every request with what handler returns.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        /// <summary>
        /// volatile makes the serving thread see the flag set by Dispose on another thread.
        /// </summary>
        private volatile bool stopped;
        public readonly string Url;

        public LocalServer(Func<HttpListenerRequest, string, byte[]> handler)
        {
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(() =>
            {
                while (!stopped)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        byte[] answer = handler(context.Request, body);
                        context.Response.ContentLength64 = answer.Length;
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                        context.Response.Close();
                    }
                    catch
                    {
                    }
                }
            }) { IsBackground = true };
            thread.Start();
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose an unused port, which is read back and released at once.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        public void Dispose()
        {
            stopped = true;
            listener.Close();
            // After Join returns, no handler is still running.
            thread.Join();
        }
    }
}
