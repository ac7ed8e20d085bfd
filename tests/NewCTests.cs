/*
 * Checks NewC's local helpers through worked examples. They cover text between markers, encryption
 * round trips with and without keys, and empty results for a wrong key or text that is not base64.
 * They also cover folder creation and size, seconds since the Unix epoch, random integers,
 * dictionary lookup, and ending processes by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Common;
using Xunit;

namespace Tests
{
    public class NewCTests
    {
        [Fact]
        public void GetStringTakesTheTextBetweenMarkers()
        {
            // For x=1;x=2; with the markers x= and ;, GetString gives the first value, 1, and
            // GetLastString gives the last, 2. With true, the markers are kept, giving x=1;.
            Assert.Equal("1", NewC.GetString("x=1;x=2;", "x=", ";", false));
            Assert.Equal("2", NewC.GetLastString("x=1;x=2;", "x=", ";", false, 0));
            Assert.Equal("x=1;", NewC.GetString("x=1;x=2;", "x=", ";", true));
            Assert.Equal("x=1;x", NewC.GetString("x=1;x=2;", "x=", ";", true, 1));
        }

        [Fact]
        public void GetStringDefaultsToTheStartAndEndAndGivesEmptyForAMissingMarker()
        {
            // An empty start marker means the start of the text and an empty end marker means its
            // end. A marker that is not found gives empty text.
            Assert.Equal("ab", NewC.GetString("abc", "", "c", false));
            Assert.Equal("bc", NewC.GetLastString("abc", "a", "", false, 0));
            Assert.Equal("", NewC.GetString("abc", "z", "c", false));
            Assert.Equal("", NewC.GetLastString("abc", "a", "z", false, 0));
        }

        [Fact]
        public void EncryptAndDecryptRoundTrip()
        {
            byte[] data = Encoding.UTF8.GetBytes("二进制 data");
            byte[] key = Encoding.UTF8.GetBytes("key");
            Assert.Equal(data, NewC.Decrypt(NewC.Encrypt(data, key), key));
            // Encrypt with no key still changes the bytes, and Decrypt with no key reverses it.
            Assert.Equal(data, NewC.Decrypt(NewC.Encrypt(data)));
            Assert.NotEqual(data, NewC.Encrypt(data));
            // An MD5 digest is always 16 bytes, whatever the input length.
            Assert.Equal(16, NewC.MakeMD5(key).Length);

            Assert.Equal("文本 text", NewC.Decrypt(NewC.Encrypt("文本 text")));
            Assert.Equal("文本 text", NewC.Decrypt(NewC.Encrypt("文本 text", "k1"), "k1"));
            Assert.Equal("文本 text", NewC.Decrypt(NewC.Encrypt("文本 text"), Encoding.UTF8));
        }

        [Fact]
        public void DecryptWithAWrongKeyOrBadTextGivesEmpty()
        {
            Assert.Equal("", NewC.Decrypt(NewC.Encrypt("secret text", "k1"), "k2"));
            Assert.Equal("", NewC.Decrypt("not base64!"));
        }

        [Fact]
        public void LocalFilesFoldersAndValues()
        {
            string dir = TempDir.Create();
            string file = Path.Combine(dir, "a", "b", "f.bin");
            NewC.CheckDownloadDir(file);
            File.WriteAllBytes(file, new byte[300]);
            File.WriteAllBytes(Path.Combine(dir, "g.bin"), new byte[45]);
            // 300 bytes in a/b plus 45 bytes at the top give 345, which shows that GetDirLength
            // counts files in subfolders too.
            Assert.Equal(345L, NewC.GetDirLength(dir));

            // This is the Unix epoch in local time, so a moment 90 seconds later converts to 90.
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            Assert.Equal(90, NewC.ConvertDateTimeInt(epoch.AddSeconds(90)));
            // With the bounds 5 and 6 the only expected result is 5, so the upper bound is
            // excluded.
            Assert.Equal(5, NewC.Get_Rand_Int(5, 6));
            Dictionary<string, object> dic = new Dictionary<string, object> { { "k", 7 } };
            Assert.Equal(7, NewC.GetDicValue(dic, "k"));
            // A missing key gives empty text rather than an exception.
            Assert.Equal("", NewC.GetDicValue(dic, "missing"));
        }

        [Fact]
        public void KillProcessEndsProcessesByName()
        {
            // A random program name makes sure no other running process matches it.
            string name = "kp" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string program = Path.Combine(TempDir.Create(), name);
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            Process process = Process.Start(new ProcessStartInfo(program, "60") { UseShellExecute = false });
            // The name is passed in upper case, so KillProcess is expected to match process names
            // without regard to case.
            NewC.KillProcess(name.ToUpper());
            Assert.True(process.WaitForExit(10000));
        }
    }
}
