/*
 * Tests the ffmpeg jobs MergeVideo, FlvToMp4, FormatMp4 and GenMp3File end to end. Each test
 * builds tiny media files with a real ffmpeg, starts a job, and polls its isComplete flag with a
 * 60 second limit. It then checks the error state, the output streams, the duration, the progress
 * text and which files remain. PublicConfig.TempDir and FFMPEGFilePath are static, so the
 * constructor resets them for each test. Several tests then point FFMPEGFilePath at a shell script
 * that delays, fakes or fails the converter. The tests need ffmpeg, ffprobe, sh and chmod on PATH.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Common;
using Common.ffmpeg;
using Xunit;

namespace Tests
{
    public class FfmpegTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own TempDir.Create
        /// folder.
        /// </summary>
        private readonly string dir = TempDir.Create();

        public FfmpegTests()
        {
            PublicConfig.FFMPEGFilePath = "ffmpeg";
            PublicConfig.TempDir = dir;
        }

        /// <summary>
        /// Runs a program to the end and returns its standard output. A non-zero exit fails the
        /// test, with standard error as the message.
        /// </summary>
        private static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
                return output;
            }
        }

        /// <summary>A tiny media file made by ffmpeg from lavfi sources.</summary>
        private string Make(string name, bool video, bool audio, int seconds = 1)
        {
            string path = Path.Combine(dir, name);
            string arguments = "-v error";
            // Each requested source becomes one lavfi input. For example, video and audio with
            // seconds=2 give a 2 s 32x24 test pattern at 10 fps plus a 2 s sine tone, written in
            // the format the name's extension picks.
            if (video) arguments += " -f lavfi -i testsrc=duration=" + seconds + ":size=32x24:rate=10";
            if (audio) arguments += " -f lavfi -i sine=duration=" + seconds;
            Run("ffmpeg", arguments + " -pix_fmt yuv420p \"" + path + "\"");
            return path;
        }

        private static string Streams(string path)
        {
            // ffprobe prints one codec_type per line. Joining the lines with spaces turns a file
            // with both streams into "video audio".
            return Run("ffprobe", "-v error -show_entries stream=codec_type -of csv=p=0 \"" + path + "\"").Replace("\n", " ").Trim();
        }

        private static double Duration(string path)
        {
            // Invariant culture is used because ffprobe writes a dot as the decimal point whatever
            // the machine's locale.
            return double.Parse(Run("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + path + "\""), System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void Wait(Func<bool> isComplete)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!isComplete())
            {
                // The test fails instead of hanging forever if a job never sets its flag.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "the job did not complete");
                Thread.Sleep(50);
            }
        }

        /// <summary>A script in place of ffmpeg; by default it runs ffmpeg, then waits a second, so the job reads all of ffmpeg's lines.</summary>
        private string SlowFfmpeg(string script = "ffmpeg \"$@\"; s=$?; sleep 1; exit $s")
        {
            // In the default script, "$@" passes the job's arguments to the real ffmpeg, and s=$?
            // keeps ffmpeg's exit code so a failure is still reported after the one-second sleep.
            string path = Path.Combine(dir, "slow-ffmpeg");
            File.WriteAllText(path, "#!/bin/sh\n" + script + "\n");
            // The script starts with a shebang line and needs the execute bit before it can be
            // started as a program.
            Run("chmod", "+x \"" + path + "\"");
            return path;
        }

        [Fact]
        public void MergeVideoJoinsPartsIntoOneFileAndDeletesThem()
        {
            // A name containing an apostrophe is included so that input names needing quoting are
            // exercised.
            List<string> parts = new List<string> { Make("p1.mp4", true, true), Make("p'2.mp4", true, true) };
            string save = Path.Combine(dir, "out", "merged.mp4");
            MergeVideo job = new MergeVideo(parts, save);
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);
            Assert.Equal("video audio", Streams(save));
            // Two one-second parts should give about two seconds. The range leaves slack for
            // rounding at frame and packet boundaries.
            Assert.InRange(Duration(save), 1.8, 2.2);
            // After a successful merge both input parts must be gone.
            Assert.False(File.Exists(parts[0]) || File.Exists(parts[1]));

            string list = Path.Combine(dir, "list.txt");
            // This case builds the job from a ready-made list file whose lines have the form file
            // '...', instead of a list of paths.
            File.WriteAllText(list, "file '" + Make("p3.mp4", true, true) + "'\nfile '" + Make("p4.mp4", true, true) + "'\n");
            job = new MergeVideo(list, Path.Combine(dir, "out", "fromlist.mp4"), 10);
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);
            Assert.InRange(Duration(Path.Combine(dir, "out", "fromlist.mp4")), 1.8, 2.2);

            // A folder stands at the save path, so the merged file cannot be moved there.
            Directory.CreateDirectory(Path.Combine(dir, "out", "taken.mp4"));
            job = new MergeVideo(list, Path.Combine(dir, "out", "taken.mp4"), 10);
            job.Start();
            Wait(() => job.isComplete);
            // The move onto an existing folder fails, and that failure has to show up as isError
            // rather than a silent success.
            Assert.True(job.isError);
        }

        [Fact]
        public void MergeVideoJoinsAVideoAndAnAudioFile()
        {
            // One file has only a video stream and the other only an audio stream. The merged
            // result must hold both.
            List<string> files = new List<string> { Make("v.mp4", true, false), Make("a.m4a", false, true) };
            string save = Path.Combine(dir, "va.mp4");
            // The summary line comes a second before the merge has written anything.
            PublicConfig.FFMPEGFilePath = SlowFfmpeg("echo 'video:1kB audio:1kB' >&2; sleep 1; exec ffmpeg \"$@\"");
            // The job is expected to succeed and the output must be a valid file. So the fake
            // summary line alone must not end the job while the real merge is still running.
            MergeVideo job = new MergeVideo(files, save, true);
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);
            Assert.Equal("video audio", Streams(save));
            Assert.False(File.Exists(files[0]) || File.Exists(files[1]));
        }

        [Fact]
        public void FlvToMp4ConvertsTheListAndCountsSecondsOfTheInput()
        {
            // A 2 s flv file is listed on a single line. The output is expected beside the list as
            // list.mp4, and the list file is expected to be deleted.
            string part = Make("part.flv", true, true, 2);
            string list = Path.Combine(dir, "list.txt");
            File.WriteAllText(list, "file '" + part + "'\n");
            PublicConfig.FFMPEGFilePath = SlowFfmpeg();
            FlvToMp4 job = new FlvToMp4(list);
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);
            Assert.Equal("video audio", Streams(Path.Combine(dir, "list.mp4")));
            Assert.False(File.Exists(list));
            // The first number in progressStr counts seconds of input processed. The range 1 to 2
            // allows for where the last progress line lands.
            long seconds = long.Parse(Regex.Match(job.progressStr, @"\d+").Value);
            Assert.InRange(seconds, 1, 2);

            string missing = Path.Combine(dir, "missing.txt");
            // A list that names a file that does not exist must fail, and the list must stay in
            // place.
            File.WriteAllText(missing, "file '" + Path.Combine(dir, "none.flv") + "'\n");
            job = new FlvToMp4(missing);
            job.Start();
            Wait(() => job.isComplete);
            Assert.True(job.isError);
            Assert.True(File.Exists(missing));
        }

        [Fact]
        public void FormatMp4RemuxesInPlaceAndCountsSecondsOfTheInput()
        {
            // The space in the file name exercises path quoting. The file is rewritten in place,
            // and no path + ".tmp" file may remain afterwards.
            string path = Make("f 1.mp4", true, true, 2);
            PublicConfig.FFMPEGFilePath = SlowFfmpeg();
            FormatMp4 job = new FormatMp4(path);
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);
            Assert.Equal("video audio", Streams(path));
            Assert.False(File.Exists(path + ".tmp"));
            // progressStr starts with done/total-. For a 2 s input the total must be exactly 2 and
            // the done count must be 1 or 2.
            Match progress = Regex.Match(job.progressStr, @"^(\d+)/(\d+)-");
            Assert.InRange(long.Parse(progress.Groups[1].Value), 1, 2);
            Assert.Equal("2", progress.Groups[2].Value);

            // Here the input is not media at all. The job must fail and leave the original bytes
            // unchanged.
            File.WriteAllText(path, "no media");
            job = new FormatMp4(path);
            job.Start();
            Wait(() => job.isComplete);
            Assert.True(job.isError);
            Assert.Equal("no media", File.ReadAllText(path));
            Assert.False(File.Exists(path + ".tmp"));
        }

        [Fact]
        public void GenMp3FileEndsWhenTheConverterWritesMoreErrorOutputThanAPipeHoldsAndFailsWhenItFails()
        {
            // The fake converter writes 200000 bytes to standard error, more than an OS pipe
            // buffer holds, and then exits 0. The job can only complete if it reads that output
            // while waiting for the process.
            PublicConfig.FFMPEGFilePath = SlowFfmpeg("head -c 200000 /dev/zero | tr '\\0' x >&2");
            GenMp3File job = new GenMp3File(Path.Combine(dir, "s.mp4"), Path.Combine(dir, "s.mp3"));
            job.Start();
            Wait(() => job.isComplete);
            Assert.False(job.isError, job.errStr);

            // The fake converter exits 1 without any output, so the exit code alone must mark the
            // job as failed.
            PublicConfig.FFMPEGFilePath = SlowFfmpeg("exit 1");
            job = new GenMp3File(Path.Combine(dir, "s.mp4"), Path.Combine(dir, "s.mp3"));
            job.Start();
            Wait(() => job.isComplete);
            Assert.True(job.isError);
        }

        [Fact]
        public void AMissingFfmpegEndsEachJobWithAnError()
        {
            // No program exists at this path, so starting the converter fails. All three jobs are
            // started together and each must end with isError set and a non-empty errStr.
            PublicConfig.FFMPEGFilePath = Path.Combine(dir, "no-ffmpeg");
            string video = Make("m.mp4", true, false);
            MergeVideo merge = new MergeVideo(new List<string> { video }, Path.Combine(dir, "m2.mp4"), true);
            FlvToMp4 convert = new FlvToMp4(Path.Combine(dir, "l.txt"));
            FormatMp4 format = new FormatMp4(video);
            merge.Start();
            convert.Start();
            format.Start();
            Wait(() => merge.isComplete && convert.isComplete && format.isComplete);
            Assert.True(merge.isError && convert.isError && format.isError);
            // The failed merge must leave its input file where it was.
            Assert.True(File.Exists(video));
            Assert.NotEqual("", merge.errStr);
            Assert.NotEqual("", convert.errStr);
            Assert.NotEqual("", format.errStr);
        }
    }
}
