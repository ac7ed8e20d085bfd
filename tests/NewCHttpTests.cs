/*
 * Tests NewC's HTTP helpers against loopback servers. GET and POST must echo the method, the
 * cookie header and the body. Failed requests must give empty text or the error text. DownFile
 * must save a body into a folder it creates, and retry a chunked download that broke off, keeping
 * only the full second body. The tests also cover GetFileLength and reading an image as a Bitmap,
 * as base64 JPEG, and as a file under PublicConfig.TempDir.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common;
using Xunit;

namespace Tests
{
    public class NewCHttpTests
    {
        private static byte[] Png()
        {
            // A 3x2 PNG with one red pixel at (0,0) is enough to check size and colour after the
            // round trip.
            using (Bitmap bitmap = new Bitmap(3, 2))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void GetAndPostSendCookiesAndBody()
        {
            using (LocalServer server = new LocalServer((request, body) =>
                LocalServer.Text(request.HttpMethod + "|" + request.Headers["Cookie"] + "|" + body)))
            {
                // The cookies "a=1; b=2" are only checked for containing each pair, so the exact
                // form of the Cookie header does not matter.
                string got = NewC.GET_HTTP(server.Url + "echo", "a=1; b=2");
                Assert.StartsWith("GET|", got);
                Assert.Contains("a=1", got);
                Assert.Contains("b=2", got);
                // For POST the whole answer is compared, giving exactly method|Cookie|body.
                Assert.Equal("POST|c=3|payload", NewC.POST_HTTP(server.Url + "echo", "payload", "c=3", false));
            }
        }

        [Fact]
        public void FailedGetGivesEmptyOrTheError()
        {
            // RestSharp keeps a refused connection in its response, so only an error thrown
            // before the request, such as a malformed address, reaches GET_HTTP's error text.
            Assert.Equal("", NewC.GET_HTTP("http://127.0.0.1:" + LocalServer.FreePort() + "/"));
            Assert.Equal("", NewC.GET_HTTP("no address"));
            // With true as the third argument, GET_HTTP returns the error text instead of empty
            // text, and here that text names UriFormatException.
            Assert.Contains("UriFormatException", NewC.GET_HTTP("no address", "", true));
        }

        [Fact]
        public void DownFileSavesTheBodyAndGetFileLengthReadsItsLength()
        {
            // 25000 random bytes from a fixed seed give the same content on every run.
            byte[] content = new byte[25000];
            new Random(1).NextBytes(content);
            using (LocalServer server = new LocalServer((request, body) => content))
            {
                // The sub folder does not exist yet, so DownFile has to create it.
                string path = Path.Combine(TempDir.Create(), "sub", "file.bin");
                NewC.DownFile(server.Url + "file.bin", path);
                Assert.Equal(content, File.ReadAllBytes(path));
                // Exactly one file must be in the folder, so no partial or temporary file is left
                // behind.
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(path)));
                // The server answers every path with the same bytes, so the length read is 25000.
                Assert.Equal(25000L, NewC.GetFileLength(server.Url + "length.bin"));
            }
        }

        [Fact]
        public void DownFileRetriesABrokenDownloadAndKeepsOnlyTheNewBody()
        {
            byte[] content = new byte[25000];
            new Random(2).NextBytes(content);
            // A raw TcpListener is used here because HttpListener cannot send a chunked answer
            // that breaks off partway.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread server = new Thread(() =>
            {
                // The first answer breaks off after one chunk of 10000 bytes, without the last chunk.
                foreach (int sent in new[] { 10000, 25000 })
                {
                    try
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            // Skips the request headers up to the blank line that ends them.
                            while (reader.ReadLine() != "") { }
                            // The chunk size is written in hex, so 10000 becomes 2710 and 25000
                            // becomes 61a8.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\nConnection: close\r\n\r\n" + sent.ToString("x") + "\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(content, 0, sent);
                            // Only the full answer ends with the zero-length chunk. The short one
                            // closes without it, so the client sees an unfinished body and has to
                            // ask again.
                            byte[] tail = Encoding.ASCII.GetBytes(sent < content.Length ? "\r\n" : "\r\n0\r\n\r\n");
                            stream.Write(tail, 0, tail.Length);
                        }
                    }
                    catch
                    {
                    }
                }
            }) { IsBackground = true };
            server.Start();
            string path = Path.Combine(TempDir.Create(), "file.bin");
            NewC.DownFile("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/file.bin", path, 1);
            listener.Stop();
            // The file must equal the full second body, with none of the first attempt's 10000
            // bytes left in front of it.
            Assert.Equal(content, File.ReadAllBytes(path));
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(path)));
        }

        [Fact]
        public void ImagesAreReadFromTheServer()
        {
            byte[] png = Png();
            using (LocalServer server = new LocalServer((request, body) => png))
            {
                Bitmap bitmap = NewC.GetBytesImage(server.Url + "a.png");
                Assert.Equal(3, bitmap.Width);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                byte[] jpeg = Convert.FromBase64String(NewC.GetBase64FromImage(bitmap));
                // JPEG data starts with FF D8, which shows that the base64 text holds a JPEG even
                // though the source was a PNG.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });

                // TempDir is set to a fresh folder before GetFileImage saves the image and returns
                // its path.
                PublicConfig.TempDir = TempDir.Create();
                string saved = NewC.GetFileImage(server.Url + "a.png");
                using (Image image = Image.FromFile(saved))
                {
                    Assert.Equal(2, image.Height);
                }
            }
        }
    }
}
