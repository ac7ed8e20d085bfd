/*
 * Remuxes a media file in place with ffmpeg, copying the audio and video streams without
 * re-encoding. The constructor renames the source to a ".tmp" sibling. Start runs ffmpeg on a
 * background thread, reading the temp file and writing to the original path. A second thread
 * parses ffmpeg's stderr for duration and time to fill the progress fields. On success the temp
 * file is deleted; on failure it is moved back, and callers poll the public flags.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

namespace Common.ffmpeg
{
    public class FormatMp4
    {
        public bool isComplete = false;
        public bool isExit = false;
        public bool isError = false;
        public string errStr = "";
        public string progressStr = "";
        public float progress = 0;

        private readonly string tmpFile;
        private readonly string fromFile;
        private readonly string ffmpegPath;

        private long totalDur;
        private Process process;

        public FormatMp4(string _fromFilePath)
        {
            ffmpegPath = PublicConfig.FFMPEGFilePath;

            fromFile = _fromFilePath;

            tmpFile = _fromFilePath + ".tmp";
            // File.Move throws if the destination exists, so a leftover temp file from an earlier
            // run is removed first.
            if (File.Exists(tmpFile)) File.Delete(tmpFile);
            // After construction the source exists only under the temp name until ffmpeg writes
            // the original path again.
            File.Move(fromFile, tmpFile);

            process = new Process();
        }
        private string GetArguments(List<string> param)
        {
            StringBuilder param_str = new StringBuilder();
            // Each item is quoted and followed by a space, e.g. ["-i","a b.mp4"] gives "\"-i\" \"a
            // b.mp4\" ".
            foreach (String item in param) param_str.Append("\"" + item + "\" ");
            return param_str.ToString();
        }
        public void Start()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }
        private void Run()
        {
            NewC.CheckDownloadDir(fromFile);
            try
            {
                process.StartInfo.FileName = ffmpegPath;

                // Stream copy only changes the container; -y lets ffmpeg overwrite the original
                // path.
                process.StartInfo.Arguments = string.Concat(new string[] { "-i \"",
                    tmpFile,
                    "\" -acodec copy -vcodec copy -y \"",
                    fromFile,
                    "\"" });

                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                // ffmpeg reports duration and time on stderr, which ReadProgress reads, so it must
                // be redirected.
                process.StartInfo.RedirectStandardError = true;

                process.Start();

                Thread thread2 = new Thread(ReadProgress);
                thread2.IsBackground = true;
                thread2.Start();

                process.WaitForExit();
                // A nonzero exit is turned into an exception so the catch block restores the
                // source.
                if (process.ExitCode != 0) throw new Exception("ffmpeg exit code " + process.ExitCode);
                process.Close();
                ExitComplete();
            }
            catch (Exception e)
            {
                // The source is moved back from the temp file, over any output the converter left.
                try
                {
                    if (File.Exists(tmpFile))
                    {
                        File.Delete(fromFile);
                        File.Move(tmpFile, fromFile);
                    }
                }
                catch
                {
                }
                isComplete = isError = true;
                errStr = e.Message;
            }
        }
        private void ReadProgress()
        {
            MatchCollection match;
            long time;
            // Runs until ExitComplete or the catch block sets isComplete; parse failures,
            // including a null line at end of stream, are swallowed.
            while (!isComplete)
            {
                try
                {
                    string msg = process.StandardError.ReadLine();
                    match = Regex.Matches(msg.ToLower(), "duration: (.*?),");
                    if (match.Count > 0)
                    {
                        //08:39:47.96
                        totalDur = StrToTime(match[0].Groups[1].ToString());
                    }
                    match = Regex.Matches(msg.ToLower(), "time=(.*?) ");
                    if (match.Count > 0)
                    {
                        //08:39:47.96
                        time = StrToTime(match[0].Groups[1].ToString());
                        // E.g. time=00:01:30.00 gives 90 and duration 00:03:00.00 gives 180, so
                        // progress is 50.
                        progress = (float)time / (float)totalDur * 100.0f;
                        progressStr = string.Format("{0}/{1}-{2}%", time, totalDur, progress); // 当前转换时长/总时长
                        if (match[0].ToString().Contains("end"))
                        {
                            ExitComplete();
                        }
                    }
                }
                catch
                {
                }
                Thread.Sleep(10);
            }
        }
        private void ExitComplete()
        {
            // Both worker threads can reach this method, so the guard keeps it from running twice.
            if (isComplete) return;

            // If ffmpeg left no output, the temp file is renamed back so the source is not lost.
            if (!File.Exists(fromFile))
            {
                File.Move(tmpFile, fromFile);
            }
            if (File.Exists(tmpFile))
            {
                File.Delete(tmpFile);
            }

            isComplete = true;
            isExit = true;
        }
        private long StrToTime(string str)
        {
            // "08:39:47.96" parses to 31187.96 seconds and is truncated to 31187.
            return (long)TimeSpan.Parse(str).TotalSeconds;
        }
    }
}
