/*
 * Runs a small end-to-end demo of the library. It moves the language, history, temp and download
 * paths into an example-data folder under the current directory. It then prints the text with the
 * PinYinConverter.Get and GetFirst results and records the text in history. If asked, it fetches a
 * comment file by number. Finally it merges any remaining media files into one and returns 1 if
 * the merge fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Common.ffmpeg;

namespace Example
{
    /// <summary>
    /// Uses the library as the rest of the program would.
    /// Example.exe TEXT [--xml CID] [MEDIA FILE...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string home = Path.Combine(Environment.CurrentDirectory, "example-data");
            PublicConfig.LanguageDir = Path.Combine(home, "Language");
            PublicConfig.LanguageSaveFile = Path.Combine(home, "Language.txt");
            PublicConfig.HistoryPath = Path.Combine(home, "History.json");
            PublicConfig.HistoryListPath = Path.Combine(home, "HistoryList.json");
            PublicConfig.TempDir = Path.Combine(home, "Temp");
            PublicConfig.DownloadDir = Path.Combine(home, "Download");
            // A bare program name is used here rather than a file beside the executable.
            PublicConfig.FFMPEGFilePath = "ffmpeg";
            Directory.CreateDirectory(home);

            // With no arguments the text defaults to 中文 and the file list is empty, so no --xml is
            // found and the run returns 0 right after printing the history.
            string text = args.Length > 0 ? args[0] : "中文";
            List<string> files = args.Skip(1).ToList();
            Console.WriteLine(Language.GetMsg("003_search") + ": " + text + " = " + PinYinConverter.Get(text) + " (" + PinYinConverter.GetFirst(text) + ")");
            History.AddHistory(1, "example", text);
            Console.WriteLine("history: " + string.Join(", ", PublicVar.HistoryList));

            // --xml takes the next argument as the comment number. For example, `Example.exe 中文
            // --xml 42 a.mp4` saves Download/42.xml, prints the matching .ass path, and then
            // removes both tokens so only a.mp4 is left to merge.
            int xml = files.IndexOf("--xml");
            if (xml >= 0)
            {
                PublicConfig.HttpProt = "http";
                PublicConfig.Danmu2AssFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "danmu2ass.py");
                string save = Path.Combine(PublicConfig.DownloadDir, files[xml + 1] + ".xml");
                // Makes sure the save file's parent folder exists before the download writes into
                // it.
                NewC.CheckDownloadDir(save);
                Console.WriteLine("comments: " + Helper.DownloadXmlFile(save, int.Parse(files[xml + 1])) + " " + Path.ChangeExtension(save, ".ass"));
                files.RemoveRange(xml, 2);
            }
            if (files.Count == 0) return 0;

            // The merged file takes the first input's extension, so inputs a.mp4 and b.mp4 give
            // Download/merged.mp4.
            string merged = Path.Combine(PublicConfig.DownloadDir, "merged" + Path.GetExtension(files[0]));
            MergeVideo job = new MergeVideo(files.Select(Path.GetFullPath).ToList(), merged);
            job.Start();
            while (!job.isComplete) Thread.Sleep(100);
            Console.WriteLine(job.isError ? "merge failed: " + job.errStr : "merged: " + merged);
            return job.isError ? 1 : 0;
        }
    }
}
