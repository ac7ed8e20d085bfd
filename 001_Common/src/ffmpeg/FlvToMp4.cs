/*
 * Runs ffmpeg on a background thread to join the files in a concat list into an mp4 beside the
 * list, and reports its state through public fields that callers poll. Start spawns MethodStart,
 * which launches ffmpeg and then GetInfo on a second thread to parse stderr for total duration and
 * current time. Success ends in ExitLoop, which sets isComplete once, deletes the list file and
 * then sets isExit. A non-zero exit code or exception sets isComplete and isError with the message
 * instead.
 */
using Mode;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Common.ffmpeg
{
    //转视频
    public class FlvToMp4
    {
        public bool isComplete;
        public bool isExit;
        public bool isError;
        public string errStr = "";
        public string progressStr = "";
        public float progress;
        /// <summary>合并文件路径</summary>
        private readonly string MergePath;
        /// <summary>保存视频文件路径</summary>
        private readonly string VideoPath;
        private readonly string FfmpegPath;

        private long sumTime;

        private readonly Process RunCmd;

        public FlvToMp4(string fromFilePath)
        {
            MergePath = fromFilePath;
            RunCmd = new Process();
            // The extension text is replaced with nothing and ".mp4" appended, e.g.
            // "C:\a\list.txt" becomes "C:\a\list.mp4".
            VideoPath = fromFilePath.Replace(new FileInfo(fromFilePath).Extension, string.Empty) + ".mp4";
            FfmpegPath = PublicConfig.FFMPEGFilePath;
        }

        /// <summary>构建 ffmpeg 参数</summary>
        private string Arguments(IEnumerable<string> o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in o)
            {
                sb.Append("\"" + item + "\" " + Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary> 开始执行 </summary>
        public void Start()
        {
            Thread t = new Thread(MethodStart) { IsBackground = true };
            t.Start();
        }

        private void MethodStart()
        {
            NewC.CheckDownloadDir(VideoPath);
            try
            {
                RunCmd.StartInfo.FileName = FfmpegPath;
                // With -f concat the input is read as a list of files to join; -safe 0 lets that
                // list hold absolute paths, and the quotes keep paths with spaces intact.
                RunCmd.StartInfo.Arguments = string.Concat(new[] { "-f concat -safe 0 -i \"", MergePath, "\" \"", VideoPath, "\"" });
                RunCmd.StartInfo.UseShellExecute = false;
                RunCmd.StartInfo.CreateNoWindow = true;
                // Only stderr is redirected, because ffmpeg writes the duration and progress lines
                // there for GetInfo to read.
                RunCmd.StartInfo.RedirectStandardError = true;
                RunCmd.Start();

                // The reader starts after RunCmd.Start, since StandardError is only available once
                // the process is running.
                Thread t1 = new Thread(GetInfo) { IsBackground = true };
                t1.Start();

                RunCmd.WaitForExit();
                // A failed conversion ends as an error and keeps the list file.
                if (RunCmd.ExitCode != 0) throw new Exception("ffmpeg exit code " + RunCmd.ExitCode);
                RunCmd.Close();
                ExitLoop();
            }
            catch (Exception ex)
            {
                // Setting isComplete stops GetInfo's loop; isExit stays false and the list file is
                // not deleted.
                isComplete = isError = true;
                errStr = ex.Message;
            }
        }

        /// <summary> 读取执行的结果 </summary>
        private void GetInfo()
        {
            string strError;                    //本行读取行的值
            MatchCollection mc, mc2;            //当前结果
            bool isVideoBufferSize;
            long n;

            while (isComplete == false)
            {
                try
                {
                    StreamReader reader = RunCmd.StandardError;
                    strError = reader.ReadLine();
                    if (strError != null)
                    {
                        mc = Regex.Matches(strError.ToLower(), "duration: ([0-9:.]*),");
                        if (mc.Count > 0)
                        {
                            // A line such as "duration: 00:01:30.50," sets sumTime to 90.
                            sumTime = ParseSeconds(mc[0].Groups[1].Value);
                        }

                        mc2 = Regex.Matches(strError.ToLower(), "time=([0-9:.]*) bitrate");
                        if (mc2.Count > 0)
                        {
                            n = ParseSeconds(mc2[0].Groups[1].Value);
                            // time=00:00:45.00 with sumTime 90 gives progress 50; if no duration
                            // was seen yet, sumTime is 0 and the float division yields Infinity or
                            // NaN instead of throwing.
                            progress = (float)n / (float)sumTime * 100;
                            //记录进度
                            progressStr = string.Format("已完成:{0}秒，总共:{1}秒，进度:{2}%", n, sumTime, progress);

                            isVideoBufferSize = mc2[0].ToString().Contains("video buffer size");
                            if (isVideoBufferSize)
                            {
                                ExitLoop();
                            }
                        }
                    }
                }
                catch
                {
                }
                // Read errors are swallowed and the loop retries every 10 ms until isComplete is
                // set.
                Thread.Sleep(10);
            }
        }

        /// <summary>停止执行</summary>
        private void ExitLoop()
        {
            // Both threads may call this, so only the first call deletes the list and sets the
            // flags.
            if (isComplete) return;
            isComplete = true;
            // The delete is retried until it succeeds or PublicVar.IsExit is set.
            while (PublicVar.IsExit == false)
            {
                try
                {
                    File.Delete(MergePath);//防止合成的时候无法删除文件
                    break;
                }
                catch
                {
                }
            }
            isExit = true;
        }

        private static long ParseSeconds(object o)
        {
            // A time such as "00:01:30.50" gives 90 seconds.
            return (long)TimeSpan.Parse(o.ToString()).TotalSeconds;
        }
    }
}
