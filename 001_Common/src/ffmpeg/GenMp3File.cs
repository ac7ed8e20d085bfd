/*
 * Runs the configured ffmpeg executable on a background thread to turn sourcePath into targetPath,
 * and reports status only through public fields that callers poll. Start launches Run, which
 * starts the process with standard error redirected and then starts ReadProgress on another
 * thread; that thread parses each error line to update totalDuration and progress until isComplete
 * is set. After exit, CheckResult probes the output with a second process, and an output under 70%
 * of the source duration counts as an error. These fields are written from worker threads without
 * locking.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
namespace Common.ffmpeg
{
	public class GenMp3File
	{
		/// <summary>
		/// Set on every ending path of Run, and also the condition that stops the ReadProgress
		/// loop.
		/// </summary>
		public bool isComplete;

		public bool isError;

		public string errStr = "";

		public string progressStr = "";

		public float progress;

		private readonly string sourcePath;

		private readonly string targetPath;

		private readonly string ffmpegPath = PublicConfig.FFMPEGFilePath;

		/// <summary>
		/// Filled by ReadProgress from the most recent line matching the total-duration pattern;
		/// stays 0 if no line matched.
		/// </summary>
		private long totalDuration;

		/// <summary>
		/// Shared by Run and ReadProgress: the reader thread reads this process's StandardError
		/// while Run waits on it.
		/// </summary>
		private readonly Process process = new Process();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GenMp3File(string fromFilePath, string saveFilePath)
		{
			sourcePath = fromFilePath;
			targetPath = saveFilePath;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Start()
		{
			// Start returns at once, so the result is seen only through isComplete, isError,
			// errStr and progress.
			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Run()
		{
			NewC.CheckDownloadDir(targetPath);
			try
			{
				process.StartInfo.FileName = ffmpegPath;
				process.StartInfo.Arguments = string.Concat(new string[5]
				{
					GetString(91880),
					sourcePath,
					GetString(27146),
					targetPath,
					GetString(25060)
				});
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				// Without this redirect, ReadProgress would have no stream to parse.
				process.StartInfo.RedirectStandardError = true;
				process.Start();
				// The reader starts only after process.Start, because StandardError can be read
				// only once the process is running.
				Thread thread = new Thread(ReadProgress);
				thread.IsBackground = true;
				thread.Start();
				process.WaitForExit();
				if (process.ExitCode != 0) throw new Exception("ffmpeg exit code " + process.ExitCode);
				process.Close();
				// Even with exit code 0, an output that is too short is reported as a failure.
				if (!CheckResult(out long outputDuration))
				{
					errStr = Language.GetMsg(GetString(50094)).Replace(GetString(91894), totalDuration.ToString()).Replace(GetString(91918), outputDuration.ToString());
					isError = isComplete = true;
				}
				else
				{
					progress = 100f;
					isComplete = true;
				}
			}
			catch (Exception ex)
			{
				isError = isComplete = true;
				errStr = ex.Message;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadProgress()
		{
			MatchCollection match;
			long number = 0L;
			// Read or parse failures are swallowed, and the loop retries every 10 ms until Run
			// sets isComplete.
			while (!isComplete)
			{
				try
				{
					string input = process.StandardError.ReadLine();
					match = Regex.Matches(input.ToLower(), GetString(91658));
					if (match.Count > 0)
					{
						totalDuration = ParseTime(match[0].Groups[1].Value);
					}
					match = Regex.Matches(input.ToLower(), GetString(91718));
					if (match.Count > 0)
					{
						// For example, number 30 with totalDuration 120 gives progress 25.
						number = ParseTime(match[0].Groups[2].Value);
						progress = (float)number / (float)totalDuration * 100f;
						progressStr = string.Format(GetString(91784), number, totalDuration, progress);
					}
				}
				catch
				{
				}
				Thread.Sleep(10);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckResult(out long duration)
		{
			duration = GetOutputDuration();
			if (duration > 0 && totalDuration > 0)
			{
				// Example: output 80 against a total of 120 gives 66.7, below 70, so the result is
				// false. If either value is not positive, the result is true.
				return !((float)duration / (float)totalDuration * 100f < 70f);
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private long GetOutputDuration()
		{
			string input;
			MatchCollection matchCollection;
			// A process of its own, so the progress reader, still looping on the encoder's
			// process, does not take this output.
			Process process = new Process();
			try
			{
				process.StartInfo.FileName = ffmpegPath;
				// Runs the same executable with the first fixed argument and the target path only,
				// then reads the duration with the same pattern ReadProgress uses.
				process.StartInfo.Arguments = GetString(91880) + targetPath;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.RedirectStandardError = true;
				process.Start();
				// Standard error is read to its end before waiting for exit, so a full pipe
				// cannot block the probe, and all of its duration text reaches the pattern match.
				input = process.StandardError.ReadToEnd();
				process.WaitForExit();
				matchCollection = Regex.Matches(input.ToLower(), GetString(91658));
				long result = 0L;
				if (matchCollection.Count > 0)
				{
					result = ParseTime(matchCollection[0].Groups[1].Value);
				}
				return result;
			}
			catch
			{
				// A failed probe returns 0, which CheckResult treats as a pass.
				return 0L;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private long ParseTime(string o)
		{
			// A fixed prefix is added so the time text converts to a DateTime. The result is
			// shifted 8 hours before conversion, so both durations pass through the same mapping.
			o = GetString(91854) + o;
			DateTime d = System.Convert.ToDateTime(o);
			return NewC.ConvertDateTimeInt(d.AddHours(8.0));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string GetString(int id)
		{
			return (string)wZtbGGwg05Pvc5c79g.JT73iaIoHc6ibDckMt.eg91AmMI1b(id);
		}
	}
}
