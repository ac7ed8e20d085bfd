/*
 * Holds settings for the whole process as mutable static fields: HTTP request values, a debug
 * switch, a short random text fixed for each run, and paths to helper programs, data files and
 * folders. Most paths are rooted at the program's startup folder. The example program and the
 * tests overwrite several of these paths before first use, so any code reading a field sees
 * whatever was last assigned to it, not the default.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 程序设置；默认值位于程序目录下，调用方可以修改
    /// </summary>
    public static class PublicConfig
    {
        public static string HttpProt = "https";
        public static string HTTP_UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
        public static string Accept_Language = "zh-CN,zh;q=0.9";
        public static bool Debug = false;
        /// <summary>文件夹与文件名之间的分隔符</summary>
        public static string FM = Path.DirectorySeparatorChar.ToString();
        /// <summary>本次运行固定的随机文本，用于临时文件名</summary>
        public static string Random = Guid.NewGuid().ToString("N").Substring(0, 8);
        public static string DownloadDir = Path.Combine(Application.StartupPath, "Download");
        public static string TempDir = Path.Combine(Application.StartupPath, "Temp");
        public static string FFMPEGFilePath = Path.Combine(Application.StartupPath, "ffmpeg.exe");
        public static string FFMPEGFileMD5 = "";
        public static string Danmu2AssFilePath = Path.Combine(Application.StartupPath, "Danmu2Ass.exe");
        public static string UnzipFilePath = Path.Combine(Application.StartupPath, "7z.exe");
        public static string HistoryPath = Path.Combine(Application.StartupPath, "History.json");
        public static string HistoryListPath = Path.Combine(Application.StartupPath, "HistoryList.json");
        public static string DownInfoPath = Path.Combine(Application.StartupPath, "DownInfo.json");
        public static string LanguageDir = Path.Combine(Application.StartupPath, "Language");
        public static string LanguageSaveFile = Path.Combine(Application.StartupPath, "Language.txt");
        public static string Language = "zh_cn";
    }
}
