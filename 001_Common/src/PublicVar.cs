/*
 * Holds process-wide shared state as static fields on a struct: download task lists and their
 * progress, history, user info, ads and settings. Every caller reads and writes the same
 * instances.
 */
using Common;
using Mode;
using System.Collections.Generic;

namespace Common
{
    public struct PublicVar
    {
        /// <summary>
        /// Plain object instances that can serve in lock statements; List and Dictionary do no
        /// locking of their own.
        /// </summary>
        public static readonly object RuntimeDownloadingTask = new object();
        public static List<string> DownloadingTask;
        public static Dictionary<string, int> DownloadingTaskProgress;
        public static List<string> DownloadWaitTask;
        public static object DownloadWaitTaskLock;
        public static List<JJDownInfo> TaskList;
        public static Dictionary<string, string> Histroy;
        public static List<string> HistoryList;
        public static System.Random Random;
        public static long DownLength = 0;
        public static string User_Language = "";
        public static bool IsExit;
        public static BiliUserInfo UserInfo;
        public static int TaskNumberEnd = 0;
        public static List<Ad> ADList;
        public static Dictionary<int,string> ParseType;


        /// <summary>
        /// Runs once, after the field initializers and before any static member is first used, so
        /// none of these collections is null when first read.
        /// </summary>
        static PublicVar()
        {
            DownloadingTask = new List<string>();
            DownloadingTaskProgress = new Dictionary<string, int>();
            DownloadWaitTask = new List<string>();
            DownloadWaitTaskLock = new object();
            TaskList=new List<JJDownInfo>();
            Histroy = new Dictionary<string, string>();
            User_Language = "";
            IsExit = false;
            UserInfo = new BiliUserInfo();
            HistoryList = new List<string>();
            Random = new System.Random();
            ADList = new List<Ad>();
            ParseType = new Dictionary<int, string>();
        }
    }
}
