using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;



namespace Common.ffmpeg
{
    /// <summary>
    /// 调用FFMPEG合并视频片段
    /// </summary>
    public class MergeVideo
    {
        public bool isComplete;
        public bool isExit;
        public bool isError;
        public string errStr;
        public string progressStr;
        public float progress;

        private readonly List<string> _files;
        private readonly string _file;
        private readonly string _saveFilePath;
        private readonly string _saveTmpFilePath;
        private readonly bool _videoAndAudio = false;
        private readonly string _ffmpegPath;
        private readonly long _length;
        readonly Process process;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_fromFilePath">来源文件路径</param>
        /// <param name="_saveFilePath">保存文件路径</param>
        /// <param name="_length">总大小</param>
        public MergeVideo(string _fromFilePath, string _saveFilePath, long _length)
        {
            _files = new List<string>();
            this._saveFilePath = _saveFilePath;
            _file = _fromFilePath;
            _saveTmpFilePath = Path.GetDirectoryName(this._saveFilePath) + PublicConfig.FM + PublicConfig.Random + "tmp" + Path.GetExtension(this._saveFilePath);
            isComplete = false;
            errStr = "";
            progressStr = "";
            progress = 0f;
            _ffmpegPath = PublicConfig.FFMPEGFilePath;
            try
            {
                this._length = _length;
                process = new Process();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_files">文件列表</param>
        /// <param name="_saveFilePath">保存文件路径</param>
        /// <param name="_videoAndAudio">是否视频和音频文件 不是则需要合并</param>
        public MergeVideo(List<string> _files, string _saveFilePath, bool _videoAndAudio = false)
        {
            errStr = "";
            progressStr = "";
            progress = 0f;
            this._files = new List<string>();
            _file = "";
            _ffmpegPath = PublicConfig.FFMPEGFilePath;
            _length = 0;
            process = new Process();
            this._videoAndAudio = _videoAndAudio;
            this._saveFilePath = _saveFilePath;
            this._files = _files;
            _saveTmpFilePath = Path.GetDirectoryName(this._saveFilePath) + PublicConfig.FM + PublicConfig.Random + "tmp" + Path.GetExtension(this._saveFilePath);
            if (!_videoAndAudio)
            {
                string path = PublicConfig.TempDir + PublicConfig.FM + PublicConfig.Random + "file.txt";
                _file = path;
                NewC.CheckDownloadDir(path);
                File.WriteAllText(path, ConcatList(_files));
            }
            foreach (var item in _files)
            {
                _length += new FileInfo(item).Length;
            }
            _length = _length / 1024;
        }
        /// <summary>
        /// 生成配置文件
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string ConcatList(List<string> o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in o)
            {
                sb.Append("file '" + item.Replace("'", @"'\''") + "'" + Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 按命令行规则为参数加引号
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in arg ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        public void Start()
        {
            if (_videoAndAudio)
            {
                Thread thread = new Thread(new ThreadStart(MergeVideoAndAudio));
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Thread thread = new Thread(new ThreadStart(MergeFileList));
                thread.IsBackground = true;
                thread.Start();
            }

        }

        private void MergeFileList()
        {
            NewC.CheckDownloadDir(_saveFilePath);
            try
            {
                process.StartInfo.FileName = _ffmpegPath;
                process.StartInfo.Arguments = $" -async 0 -f concat -safe 0 -i {QuoteArgument(_file)}  -c copy {QuoteArgument(_saveTmpFilePath)}";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardError = true;
                process.Start();
                Thread thread = new Thread(new ThreadStart(ReadProgress));
                thread.IsBackground = true;
                thread.Start();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new Exception("ffmpeg exit code " + process.ExitCode);
                process.Close();
                Finish();
            }
            catch (Exception e)
            {
                isComplete = isError = true;
                errStr = e.Message;
            }
        }

        private void MergeVideoAndAudio()
        {
            int retries = 0;
            while (true)
            {
                NewC.CheckDownloadDir(_saveFilePath);
                string cmd = "";
                foreach (string item in _files)
                {
                    cmd += " -i " + QuoteArgument(item) + " ";
                }
                cmd += " -c copy -y " + QuoteArgument(_saveTmpFilePath);
                try
                {
                    process.StartInfo.FileName = _ffmpegPath;
                    process.StartInfo.Arguments = cmd;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.Start();
                    Thread thread = new Thread(new ThreadStart(ReadProgress));
                    thread.IsBackground = true;
                    thread.Start();
                    process.WaitForExit();
                    int exitCode = process.ExitCode;
                    process.Close();
                    if (new FileInfo(_saveTmpFilePath).Length == 0 && retries < 5)
                    {
                        retries++;
                        continue;
                    }
                    if (exitCode != 0) throw new Exception("ffmpeg exit code " + exitCode);
                    Finish();
                }
                catch (Exception e)
                {
                    isComplete = isError = true;
                    errStr = e.Message;
                }
                break;
            }
        }

        private void ReadProgress()
        {
            while (!isComplete)
            {
                try
                {
                    string outStr = process.StandardError.ReadLine();
                    // Progress counts the output's kB, from a progress line or the summary line;
                    // the job finishes only once the merge process has exited.
                    MatchCollection mc = Regex.Matches(outStr.ToLower(), @"size=\s*(\d+)kb time=");
                    if (mc.Count == 0)
                    {
                        mc = Regex.Matches(outStr.ToLower(), @"video:(\d+)kb");
                    }
                    if (mc.Count > 0)
                    {
                        long sizeKb = Convert.ToInt64(mc[0].Groups[1].Value);
                        progress = (float)sizeKb / (float)_length * 100f;
                        if (progress > 100f) progress = 100f;
                        progressStr = string.Format("{0}k/{1}k {2:F}%", sizeKb, _length, progress);
#if DEBUG
                        Debug.WriteLine(progressStr);
#endif
                    }
                }
                catch
                {

                }
                Thread.Sleep(10);
            }
        }

        private void Finish()
        {
            if (isComplete) return;
            try
            {
                if (File.Exists(_saveFilePath)) File.Delete(_saveFilePath);
                File.Move(_saveTmpFilePath, _saveFilePath);
                foreach (string item in _files.Where(item => !PublicConfig.Debug))
                {
                    File.Delete(item);
                }
                isExit = true;
            }
            catch (Exception e)
            {
                isError = true;
                errStr = e.Message;
                if (PublicConfig.Debug)
                {
                    MessageBox.Show(e.ToString());
                }
                Thread.Sleep(1000);
            }
            isComplete = true;
        }

    }
}
