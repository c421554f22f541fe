/*
 * Test fixture that serves the www subfolder of a fresh temp folder over HTTP, using python3's
 * http.server on a free loopback port. It also points Constants.pathContent and jsPlayerUrl into
 * the same temp folder, so the code under test writes there. The constructor returns once the port
 * accepts a TCP connection, and Dispose kills the server and deletes the whole folder. As a
 * collection fixture, one instance is shared by the tests of the servidor collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace SolreDor.Tests
{
    //servidor http estatico (python3 -m http.server) em 127.0.0.1 sobre uma pasta temporaria
    public class HttpServer : IDisposable
    {
        public string root = Path.Combine(Path.GetTempPath(), "solredor-" + Guid.NewGuid().ToString("N"));
        public string url;
        Process process;

        public HttpServer()
        {
            int port = freePort();
            Directory.CreateDirectory(root + "/www");
            url = "http://127.0.0.1:" + port + "/";
            process = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port + " --directory " + root + "/www")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Polls up to 100 times, 100 ms apart, for about 10 seconds in all; if the server
            // never answers, the constructor still returns.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Constants.pathContent = root + "/player\\";
            Constants.jsPlayerUrl = Constants.pathContent + "index.html";
        }
        //porta livre em 127.0.0.1, onde nada escuta
        public static int freePort()
        {
            // Port 0 lets the system pick an unused port, which is read back and then released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
        public string write(string path, string content)
        {
            string file = root + "/www/" + path;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
            return file;
        }
        public void Dispose()
        {
            process.Kill();
            Directory.Delete(root, true);
        }
    }

    //os testes mudam Constants (estatica): nada roda em paralelo
    [CollectionDefinition("servidor")]
    public class ServerCollection : ICollectionFixture<HttpServer>
    {
    }
}
