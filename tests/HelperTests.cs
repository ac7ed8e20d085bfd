/*
 * Tests Helper.DownloadXmlFile against a local Python comment server. The server prints its port
 * on its first output line, and the test installs that port as the default web proxy so the
 * plain-http request for comment 42 is answered from a prepared 42.xml. The test then checks the
 * saved XML, the .ass subtitle file made by a danmu2ass.py script, and that a save path under a
 * folder that does not exist returns false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Common;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        private static string Stub(string name)
        {
            // Climbs up from the test assembly's folder until it finds a folder containing
            // stubs/name.
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(HelperTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", name))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", name);
        }

        [Fact]
        public void DownloadXmlFileSavesTheCommentsAndWritesTheirSubtitles()
        {
            string folder = TempDir.Create();
            File.WriteAllText(Path.Combine(folder, "42.xml"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><i><d p=\"1.5,1,25,16777215\">第一条</d><d p=\"62,1,25,16777215\">second</d></i>");
            Process server = Process.Start(new ProcessStartInfo(Stub("comment_server.py"), "\"" + folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // The second space-separated word of the server's first output line is the port
                // number.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]));
                PublicConfig.HttpProt = "http";
                PublicConfig.Danmu2AssFilePath = Stub("danmu2ass.py");
                string save = Path.Combine(TempDir.Create(), "42.xml");

                Assert.True(Helper.DownloadXmlFile(save, 42));
                Assert.Contains("第一条", File.ReadAllText(save));
                string ass = File.ReadAllText(Path.ChangeExtension(save, ".ass"));
                Assert.Contains("[Script Info]", ass);
                // The first field of each p attribute is the time in seconds. So 1.5 becomes
                // 0:00:01.50, and 62 becomes 0:01:02.00 in the second Dialogue line.
                Assert.Contains("Dialogue: 0,0:00:01.50,", ass);
                Assert.Contains(",,第一条", ass);
                Assert.Contains("Dialogue: 0,0:01:02.00,", ass);

                Assert.False(Helper.DownloadXmlFile(Path.Combine(folder, "missing", "42.xml"), 42));
            }
            finally
            {
                // Puts back the process-wide proxy and stops the server even when an assertion has
                // failed.
                WebRequest.DefaultWebProxy = proxy;
                server.Kill();
            }
        }
    }
}
