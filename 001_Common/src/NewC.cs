/*
 * Static helpers for a desktop downloader: HTTP GET/POST and file download, text extraction
 * between two markers, MD5 and SHA1 hashing, Triple-DES string encryption, size and file-name
 * formatting, registry writes, drive space queries, and bitmap conversion for WPF. Almost every
 * literal text, such as formats, header names, keys and separators, is fetched from GetText by
 * numeric id. Most helpers catch every exception and return an empty string, zero, null or a
 * sentinel value instead, so callers must check results rather than expect exceptions. The only
 * shared mutable state is fileLengthCache, which GetFileLength fills; other settings are read from
 * PublicConfig and PublicVar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mode;
using System.Windows.Forms;
using System.IO;
using RestSharp;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
	public static class NewC
	{
		/// <summary>
		/// Maps a URL's LocalPath to the length fetched for it. Entries are added and never
		/// removed. A failed lookup is not stored, so it is tried again on the next call.
		/// </summary>
		private static Dictionary<string, long> fileLengthCache = new Dictionary<string, long>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetText(int id)
		{
			return (string)wZtbGGwg05Pvc5c79g.JT73iaIoHc6ibDckMt.eg91AmMI1b(id);
		}

		/// <summary>
		/// Wraps HttpGet so that no exception escapes. On failure it returns either the
		/// GetText(25508) text followed by the full exception text (retError true) or an empty
		/// string. RestSharp's Execute usually reports transport failures inside the response
		/// instead of throwing, so the catch mostly sees errors raised before the request, such as
		/// a malformed url rejected by new Uri.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GET_HTTP(string url, string cookie = "", bool retError = false)
		{
			// The start time is taken before the try so that the finally block can log elapsed
			// seconds for successful and failed calls alike whenever PublicConfig.Debug is set.
			DateTime now = DateTime.Now;
			try
			{
				return HttpGet(url, cookie);
			}
			catch (Exception ex)
			{
				string text = ex.ToString();
				string result;
				if (retError)
				{
					result = GetText(25508) + text;
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
			finally
			{
				if (PublicConfig.Debug)
				{
					Debug.WriteLine(string.Format(GetText(25534), url, (DateTime.Now - now).TotalSeconds));
				}
			}
		}

		/// <summary>
		/// Has the same error contract as GET_HTTP but gives no timing output. retError true
		/// returns the GetText(25508) prefix plus the exception text; false returns an empty
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string POST_HTTP(string url, string PostData, string Cookie, bool retError)
		{
			string result;
			try
			{
				result = HttpPost(url, PostData, Cookie);
			}
			catch (Exception ex)
			{
				string text = ex.ToString();
				if (retError)
				{
					result = GetText(25508) + text;
				}
				else
				{
					result = string.Empty;
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a fresh RestClient for each call with the configured user agent and 15-second
		/// timeouts, adds two headers and the parsed cookies, and returns the response body as
		/// text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string HttpGet(string url, string cookie)
		{
			RestClient restClient = new RestClient(url);
			restClient.UserAgent = PublicConfig.HTTP_UserAgent;
			restClient.ReadWriteTimeout = 15000;
			restClient.Timeout = 15000;
			Uri uri = new Uri(url);
			RestRequest restRequest = new RestRequest(Method.GET);
			restRequest.AddHeader(GetText(25560), GetText(25590));
			// This header value is built from the request URL itself: its scheme, a fixed
			// separator and the host, with no port or path.
			restRequest.AddHeader(GetText(25610), uri.Scheme + GetText(25628) + uri.Host);
			// The cookie string is split on ';' and each piece only on its first '=', so "a=1;
			// b=x=y" yields a=1 and b=x=y after trimming. A piece without '=' has no pair[1] and
			// throws, and the empty catch skips it. This includes the single empty piece produced
			// by an empty cookie string.
			string[] array = cookie.Split(new char[]
			{
				';'
			});
			foreach (string text in array)
			{
				try
				{
					string[] pair = text.Split(new char[]
					{
						'='
					}, 2);
					// GET requests leave out cookies whose name contains the GetText(25638) text.
					// HttpPost applies no such filter.
					if (!pair[0].Contains(GetText(25638)))
					{
						restRequest.AddCookie(pair[0].Trim(), pair[1].Trim());
					}
				}
				catch
				{
				}
			}
			IRestResponse irestResponse = restClient.Execute(restRequest);
			return irestResponse.Content;
		}

		/// <summary>
		/// Unlike HttpGet, it sets no user agent and no timeouts, so the RestClient defaults apply.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string HttpPost(string url, string postData, string cookie)
		{
			RestClient restClient = new RestClient(url);
			RestRequest restRequest = new RestRequest(Method.POST);
			restRequest.AddHeader(GetText(25644), GetText(25672));
			restRequest.AddHeader(GetText(25560), GetText(25590));
			string[] array = cookie.Split(new char[]
			{
				';'
			});
			foreach (string text in array)
			{
				try
				{
					string[] pair = text.Split(new char[]
					{
						'='
					}, 2);
					// Pieces are parsed the same way as in HttpGet, but every well-formed pair is
					// sent.
					restRequest.AddCookie(pair[0].Trim(), pair[1].Trim());
				}
				catch
				{
				}
			}
			// In RestSharp the name of a RequestBody parameter is used as the body's content type.
			// So the GetText(25672) text serves both as a header value above and as the body type
			// here.
			restRequest.AddParameter(GetText(25672), postData, ParameterType.RequestBody);
			IRestResponse irestResponse = restClient.Execute(restRequest);
			return irestResponse.Content;
		}

		/// <summary>
		/// Returns the text from the first tou up to the next wei plus weiyi extra characters.
		/// Assume neither marker text occurs in the tags, with shuju "x&lt;b&gt;42&lt;/b&gt;y", tou
		/// "&lt;b&gt;", wei "&lt;/b&gt;", pd false and weiyi 0. The text from "&lt;b&gt;" is cut at
		/// 5+0+4 = 9, giving "&lt;b&gt;42&lt;/b&gt;", and stripping both tags leaves "42". With pd
		/// true the result is "&lt;b&gt;42&lt;/b&gt;".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(string shuju, string tou, string wei, bool pd, int weiyi = 0)
		{
			try
			{
				if (tou == string.Empty)
				{
					tou = GetText(25742);
				}
				if (wei == string.Empty)
				{
					wei = GetText(25786);
				}
				// Wrapping the data in the two marker texts lets an empty tou match at the very
				// start and an empty wei match at the very end.
				shuju = GetText(25742) + shuju + GetText(25786);
				// If tou is absent, IndexOf returns -1 and Substring throws, so the catch returns
				// "".
				string text = shuju.Substring(shuju.IndexOf(tou, StringComparison.Ordinal), shuju.Length - shuju.IndexOf(tou, StringComparison.Ordinal));
				// A positive weiyi keeps that many characters past the closing tag, and a negative
				// one cuts into it.
				text = text.Substring(0, text.IndexOf(wei, StringComparison.Ordinal) + weiyi + wei.Length);
				if (!pd)
				{
					// The longer tag is removed first so that removing a shorter tag cannot break
					// up a longer tag that contains it.
					if (tou.Length >= wei.Length)
					{
						text = text.Replace(tou, "").Replace(wei, "").Trim();
					}
					else
					{
						text = text.Replace(wei, "").Replace(tou, "").Trim();
					}
				}
				// The marker texts are removed again so the default boundaries never appear in the
				// result.
				return text.Replace(GetText(25786), "").Replace(GetText(25742), "");
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Works like GetString but starts at the last occurrence of tou. For "a[1]b[2]c" with tou
		/// "[" and wei "]" it yields "2".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLastString(string data, string tou, string wei, bool pd, int weiyi)
		{
			try
			{
				if (tou == string.Empty)
				{
					tou = GetText(25742);
				}
				if (wei == string.Empty)
				{
					wei = GetText(25786);
				}
				data = GetText(25742) + data + GetText(25786);
				string text = data.Substring(data.LastIndexOf(tou, StringComparison.Ordinal), data.Length - data.LastIndexOf(tou, StringComparison.Ordinal));
				text = text.Substring(0, text.IndexOf(wei, StringComparison.Ordinal) + weiyi + wei.Length);
				if (!pd)
				{
					if (tou.Length >= wei.Length)
					{
						text = text.Replace(tou, "").Replace(wei, "").Trim();
					}
					else
					{
						text = text.Replace(wei, "").Replace(tou, "").Trim();
					}
				}
				return text.Replace(GetText(25786), "").Replace(GetText(25742), "");
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Returns the seconds between time and the Unix epoch as converted to local time. The int
		/// cast drops fractional seconds, and dates past early 2038 do not fit in an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ConvertDateTimeInt(DateTime time)
		{
			DateTime datetime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			TimeSpan timespan = time - datetime;
			return (int)timespan.TotalSeconds;
		}

		/// <summary>
		/// Works in the opposite direction to ConvertDateTimeInt. The timestamp text, with the
		/// GetText(25840) suffix appended, is parsed as a tick count (100-nanosecond units) and
		/// added to the local epoch. Non-numeric input throws a FormatException that is not caught.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DateTime GetTime(string timeStamp)
		{
			DateTime datetime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			long ticks = long.Parse(timeStamp + GetText(25840));
			TimeSpan timespan = new TimeSpan(ticks);
			DateTime datetime2 = datetime.Add(timespan);
			return datetime2;
		}

		/// <summary>
		/// The major and minor file version are combined through the GetText(294) format into one
		/// string, which is parsed as an int. A missing file or an unparsable result returns
		/// int.MaxValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetVer(string FilePath)
		{
			int result;
			try
			{
				FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(FilePath);
				string text = string.Format(GetText(294), fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart);
				result = Convert.ToInt32(text);
			}
			catch
			{
				result = int.MaxValue;
			}
			return result;
		}

		/// <summary>
		/// The file is opened with FileShare.ReadWrite so that it can be read while another process
		/// has it open for writing. Each hash byte goes through the GetText(25858) format. With
		/// retError false any failure returns an empty string; with retError true the exception
		/// filter does not match and the exception propagates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMD5HashFromFile(string fileName, bool retError = false)
		{
			try
			{
				FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				MD5 md = new MD5CryptoServiceProvider();
				byte[] array = md.ComputeHash(fileStream);
				fileStream.Close();
				StringBuilder stringBuilder = new StringBuilder();
				foreach (byte b in array)
				{
					stringBuilder.Append(b.ToString(GetText(25858)));
				}
				return stringBuilder.ToString();
			}
			catch when (!retError)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// With code false it returns the whole uppercased hex digest. With code true it returns
		/// the 16 characters starting at index 8, the middle part of that digest string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMd5(string str, bool code)
		{
			string result;
			if (!code)
			{
				result = Md5Hex(str).ToUpper();
			}
			else
			{
				result = Md5Hex(str).ToUpper().Substring(8, 16);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Md5Hex(string text)
		{
			// The text is encoded with the GetText(25866) encoding before hashing, so the same
			// string can hash differently from an MD5 computed over UTF-8 bytes.
			byte[] array = Encoding.GetEncoding(GetText(25866)).GetBytes(text);
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] array2 = md5.ComputeHash(array);
			return array2.Aggregate(string.Empty, (current, b) => current + b.ToString(GetText(25858)));
		}

		/// <summary>
		/// Matching is a case-insensitive substring test, so every process whose name merely
		/// contains Name is killed, and an empty Name matches all processes. Failures on a single
		/// process, such as access denied or a process that has already exited, are swallowed so
		/// the loop continues.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void KillProcess(string Name)
		{
			Process[] processes = Process.GetProcesses();
			foreach (Process process in processes)
			{
				try
				{
					if (process.ProcessName.ToLower().Contains(Name.ToLower()))
					{
						process.Kill();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Appends Data to a file in a folder under the startup path, creating the folder if it is
		/// missing. The file name is built from Av, Type and P through GetText(25894).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetLog(int Av, double P, int Type, string Data)
		{
			// A log that cannot be written after ten tries a second apart is dropped.
			for (int tries = 0; tries < 10 && !PublicVar.IsExit; tries++)
			{
				try
				{
					string text = Application.StartupPath + GetText(25882);
					if (!Directory.Exists(text))
					{
						Directory.CreateDirectory(text);
					}
					string path = text + string.Format(GetText(25894), Av, Type, P);
					// The entry puts a newline, the current time and Data through the
					// GetText(25930) format. AppendAllText creates the file on first use.
					File.AppendAllText(path, string.Format(GetText(25930), Environment.NewLine, DateTime.Now, Data));
					// A successful write returns at once. The loop also stops early once
					// PublicVar.IsExit is set.
					return;
				}
				catch
				{
					Thread.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// Makes at most maxError + 1 attempts (a single one with the default 0) and sleeps
		/// errorSleepTime milliseconds after each failure. If every attempt fails, it returns
		/// without any signal to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DownFile(string url, string filePath, int maxError = 0, int errorSleepTime = 0)
		{
			int num = 0;
			CheckDownloadDir(filePath);
			while (num <= maxError)
			{
				try
				{
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
					httpWebRequest.Method = GetText(25998);
					httpWebRequest.Headers.Set(GetText(26008), PublicConfig.Accept_Language);
					httpWebRequest.UserAgent = PublicConfig.HTTP_UserAgent;
					httpWebRequest.Referer = url;
					httpWebRequest.CookieContainer = new CookieContainer();
					// Only the read/write timeout on the stream is raised, to 120 seconds. The
					// connect timeout keeps the HttpWebRequest default.
					httpWebRequest.ReadWriteTimeout = 120000;
					HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
					FileStream fileStream = null;
					try
					{
						// The body is streamed into filePath plus a fixed suffix first, so an
						// interrupted transfer never leaves a partial file under the final name.
						string tempPath = filePath + GetText(26042);
						fileStream = new FileStream(tempPath, FileMode.Create);
						Stream stream = httpWebResponse.GetResponseStream();
						int bufferSize = 10240;
						byte[] array = new byte[bufferSize];
						if (stream != null)
						{
							// The body is copied in 10 KB chunks until Read returns 0.
							int read = stream.Read(array, 0, bufferSize);
							while (read > 0)
							{
								fileStream.Write(array, 0, read);
								read = stream.Read(array, 0, bufferSize);
							}
						}
						fileStream.Close();
						if (stream != null)
						{
							stream.Close();
						}
						httpWebResponse.Close();
						httpWebRequest.Abort();
					}
					finally
					{
						// Closing again in finally does nothing more after a normal run. It
						// matters when Read or Write throws partway through.
						if (fileStream != null)
						{
							fileStream.Close();
						}
						if (httpWebResponse != null)
						{
							httpWebResponse.Dispose();
						}
					}
					// Copying with overwrite and then deleting replaces any existing file at
					// filePath. A failure here also counts as an attempt, so the whole download is
					// repeated.
					File.Copy(filePath + GetText(26042), filePath, true);
					File.Delete(filePath + GetText(26042));
					return;
				}
				catch
				{
					num++;
					Thread.Sleep(errorSleepTime);
				}
			}
		}

		/// <summary>
		/// Each regex match supplies two hex groups that become one UTF-16 character. Because
		/// Encoding.Unicode is little-endian, group 2 is the low byte and group 1 the high byte:
		/// groups "4E" and "2D" give bytes {0x2D, 0x4E}, which is U+4E2D. Replace swaps every copy
		/// of a matched sequence at once, and a fixed text is stripped at the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ToGB2312(string str)
		{
			MatchCollection matchCollection = Regex.Matches(str, GetText(25462), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			byte[] array = new byte[2];
			foreach (Match match in matchCollection)
			{
				array[0] = (byte)int.Parse(match.Groups[2].Value, NumberStyles.HexNumber);
				array[1] = (byte)int.Parse(match.Groups[1].Value, NumberStyles.HexNumber);
				str = str.Replace(match.ToString(), Encoding.Unicode.GetString(array));
			}
			return str.Replace(GetText(26064), string.Empty);
		}

		/// <summary>
		/// Returns the GetText(26070) header from the first response without following redirects.
		/// It returns "" when that header is absent or the request fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Get302Url(string Url)
		{
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
				httpWebRequest.Referer = Url;
				httpWebRequest.AllowAutoRedirect = false;
				WebResponse webResponse = httpWebRequest.GetResponse();
				try
				{
					string text = webResponse.Headers[GetText(26070)];
					return text ?? string.Empty;
				}
				finally
				{
					if (webResponse != null)
					{
						webResponse.Dispose();
					}
				}
			}
			catch
			{
				return "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] MakeMD5(byte[] original)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			return md5.ComputeHash(original);
		}

		/// <summary>
		/// The key is the 16-byte MD5 of the supplied key bytes, which TripleDES accepts as a
		/// two-part key. ECB mode takes no IV, and with the provider's default PKCS7 padding any
		/// input length works. Equal 8-byte plaintext blocks produce equal ciphertext blocks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] Encrypt(byte[] original, byte[] key)
		{
			TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
			tripleDESCryptoServiceProvider.Key = MakeMD5(key);
			tripleDESCryptoServiceProvider.Mode = CipherMode.ECB;
			return tripleDESCryptoServiceProvider.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
		}

		/// <summary>
		/// Decryption succeeds only with the same key bytes and mode that Encrypt used. A wrong key
		/// usually shows up as a CryptographicException about padding, which this overload does not
		/// catch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] Decrypt(byte[] encrypted, byte[] key)
		{
			TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
			tripleDESCryptoServiceProvider.Key = MakeMD5(key);
			tripleDESCryptoServiceProvider.Mode = CipherMode.ECB;
			return tripleDESCryptoServiceProvider.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
		}

		/// <summary>
		/// The default key is the GetText(26090) text encoded with Encoding.Default, so its bytes
		/// depend on the system's ANSI code page.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] Encrypt(byte[] original)
		{
			byte[] keyBytes = Encoding.Default.GetBytes(GetText(26090));
			return Encrypt(original, keyBytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] Decrypt(byte[] encrypted)
		{
			byte[] keyBytes = Encoding.Default.GetBytes(GetText(26090));
			return Decrypt(encrypted, keyBytes);
		}

		/// <summary>
		/// Any failure returns the exception text in place of Base64 output.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Encrypt(string original)
		{
			try
			{
				return Encrypt(original, GetText(26090));
			}
			catch (Exception ex)
			{
				return ex.ToString();
			}
		}

		/// <summary>
		/// This overload and the two below fill in the default key from GetText(26090) and/or
		/// Encoding.Default as the output encoding, then call the full Decrypt overload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Decrypt(string original)
		{
			return Decrypt(original, GetText(26090), Encoding.Default);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Decrypt(string original, string key)
		{
			return Decrypt(original, key, Encoding.Default);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Decrypt(string original, Encoding encoding)
		{
			return Decrypt(original, GetText(26090), encoding);
		}

		/// <summary>
		/// Both the plaintext and the key are converted to bytes with Encoding.Default, and the
		/// ciphertext is returned as Base64.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Encrypt(string original, string key)
		{
			string result;
			try
			{
				byte[] array = Encoding.Default.GetBytes(original);
				byte[] keyBytes = Encoding.Default.GetBytes(key);
				result = Convert.ToBase64String(Encrypt(array, keyBytes));
			}
			catch (Exception ex)
			{
				result = ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// Decodes the Base64, decrypts with the key encoded by Encoding.Default, and decodes the
		/// plaintext with encoding. It round-trips only when encoding matches the one used on the
		/// plaintext, which is Encoding.Default for Encrypt(string, string). Any failure, such as
		/// bad Base64 or a wrong key, returns "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Decrypt(string encrypted, string key, Encoding encoding)
		{
			string result;
			try
			{
				byte[] array = Convert.FromBase64String(encrypted);
				byte[] keyBytes = Encoding.Default.GetBytes(key);
				result = encoding.GetString(Decrypt(array, keyBytes));
			}
			catch
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Divides by 1024 until the value is below 1024 or the last of the four units is reached.
		/// For example, 5,242,880 becomes 5120 and then 5, using the third unit. Larger values stay
		/// on the last unit and can exceed 1024 of it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatSize(double len)
		{
			string[] array = new string[]
			{
				GetText(26114),
				GetText(26120),
				GetText(26128),
				GetText(26136)
			};
			int num = 0;
			while (len >= 1024.0 && num + 1 < array.Length)
			{
				num++;
				len /= 1024.0;
			}
			return string.Format(GetText(26144), len, array[num]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatFileName(string Name)
		{
			// HTML entities are decoded, fifteen fixed texts are removed, and the result is
			// decoded once more.
			Name = HttpUtility.HtmlDecode(Name);
			string[] array = new string[]
			{
				GetText(428),
				GetText(26172),
				GetText(26178),
				GetText(26184),
				GetText(26190),
				GetText(25284),
				GetText(26196),
				GetText(26202),
				GetText(26208),
				GetText(26214),
				GetText(26220),
				GetText(26226),
				GetText(26232),
				GetText(26238),
				GetText(26244)
			};
			Name = array.Aggregate(Name, (current, c) => current.Replace(c, ""));
			Name = HttpUtility.HtmlDecode(Name);
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFilePath(double P, string Name, string PName, int Av, string Extension, string dirPath = "")
		{
			// PName is cleared when it matches the GetText(26250) pattern.
			if (Regex.IsMatch(PName, GetText(26250)))
			{
				PName = "";
			}
			// Name is capped at 50 characters and PName at 40 before the two are combined.
			if (Name != null && Name.Length > 50)
			{
				Name = Name.Substring(0, 50);
			}
			// If the directory path already contains Name, Name is dropped so it is not repeated
			// in the file name. GetFileName then falls back to PName.
			if (dirPath != null && dirPath.Contains(Name))
			{
				Name = "";
			}
			Name = FormatFileName(Name);
			if (PName.Length > 40)
			{
				PName = PName.Substring(0, 40);
			}
			// The path comes from the GetText(26268) format applied to the directory
			// (PublicConfig.DownloadDir when dirPath is empty), the combined name, Av, P and
			// Extension.
			string paths = string.Format(GetText(26268), new object[]
			{
				string.IsNullOrEmpty(dirPath) ? PublicConfig.DownloadDir : dirPath,
				GetFileName(P, Name, PName),
				Av,
				P,
				Extension
			});
			return paths;
		}

		/// <summary>
		/// Requests the URL with 5-second timeouts and caches ContentLength by the URL's LocalPath,
		/// so URLs that differ only in host or query share one entry. A length of -1, meaning
		/// unknown, is cached as it is. Any failure returns 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetFileLength(string Url)
		{
			long result;
			try
			{
				Uri uri = new Uri(Url);
				if (fileLengthCache.ContainsKey(uri.LocalPath))
				{
					result = fileLengthCache[uri.LocalPath];
				}
				else
				{
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
					httpWebRequest.Referer = GetText(26318);
					httpWebRequest.Headers.Add(GetText(26008), PublicConfig.Accept_Language);
					httpWebRequest.UserAgent = PublicConfig.HTTP_UserAgent;
					httpWebRequest.Timeout = 5000;
					httpWebRequest.ReadWriteTimeout = 5000;
					WebResponse webResponse = httpWebRequest.GetResponse();
					long num = webResponse.ContentLength;
					// The request is aborted and the response closed as soon as the headers have
					// been read, so the body is not read.
					httpWebRequest.Abort();
					webResponse.Close();
					fileLengthCache.Add(uri.LocalPath, num);
					result = num;
				}
			}
			catch
			{
				result = 0L;
			}
			return result;
		}

		/// <summary>
		/// Creates four nested subkeys under HKEY_CLASSES_ROOT named by GetText ids. It sets a
		/// value with empty data on the outermost key and stores the executable path, between two
		/// fixed texts, as the innermost key's default value. Any failure returns false, including
		/// a null outer key reaching SetValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool RegProtocol()
		{
			bool result;
			try
			{
				RegistryKey registryKey = Registry.ClassesRoot.CreateSubKey(GetText(26370));
				RegistryKey registryKey2 = null;
				if (registryKey != null)
				{
					registryKey2 = registryKey.CreateSubKey(GetText(26382));
				}
				RegistryKey registryKey3 = null;
				if (registryKey2 != null)
				{
					registryKey3 = registryKey2.CreateSubKey(GetText(26396));
				}
				RegistryKey registryKey4 = null;
				if (registryKey3 != null)
				{
					registryKey4 = registryKey3.CreateSubKey(GetText(26408));
				}
				// This line runs even when a nested key is null; only the write to the innermost
				// key checks for null.
				registryKey.SetValue(GetText(26426), "");
				if (registryKey4 != null)
				{
					registryKey4.SetValue("", GetText(25284) + Application.ExecutablePath + GetText(26454));
				}
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool FfmpegIsReady()
		{
			// The hash is computed before the existence check. For a missing file
			// GetMD5HashFromFile returns "", so both checks lead to false. Uppercasing both sides
			// makes the comparison case-insensitive.
			string text = GetMD5HashFromFile(PublicConfig.FFMPEGFilePath, false).ToUpper();
			bool result;
			if (File.Exists(PublicConfig.FFMPEGFilePath))
			{
				if (text == string.Empty)
				{
					result = false;
				}
				else
				{
					result = text == PublicConfig.FFMPEGFileMD5.ToUpper();
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetDirLength(string dirPath)
		{
			return GetFileSize.GetDirectorySpace(dirPath);
		}

		/// <summary>
		/// Picks the largest binary unit that the size reaches. For example, 1536 bytes is at least
		/// 1024 but below 1,048,576, so it is formatted as 1.5 through GetText(26542). Sizes under
		/// 1024 use the raw byte count, and negative sizes throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatFileSize(long fileSize)
		{
			string result;
			if (fileSize < 0L)
			{
				throw new ArgumentOutOfRangeException(GetText(26470));
			}
			if (fileSize >= 1073741824L)
			{
				result = string.Format(GetText(26490), fileSize / 1.073741824e+09);
			}
			else if (fileSize >= 1048576L)
			{
				result = string.Format(GetText(26516), fileSize / 1.048576e+06);
			}
			else if (fileSize >= 1024L)
			{
				result = string.Format(GetText(26542), fileSize / 1024.0);
			}
			else
			{
				result = string.Format(GetText(26568), fileSize);
			}
			return result;
		}

		/// <summary>
		/// A new Random seeded from a GUID's hash is created on each call, so instances created in
		/// the same clock tick do not repeat values. endInt is exclusive, and a startInt greater
		/// than endInt throws ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Get_Rand_Int(int startInt, int endInt)
		{
			return new Random(Guid.NewGuid().GetHashCode()).Next(startInt, endInt);
		}

		/// <summary>
		/// Has three cases. A Name that lacks PName gets a separator and PName appended. A Name
		/// already starting with P and the GetText(26600) separator is used as it is. Otherwise P
		/// is prefixed through GetText(26606). Unlike the overload below, nothing passes through
		/// FormatFileName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileName(BiliPInfo Info)
		{
			string text;
			if (!Info.Name.Contains(Info.PName))
			{
				text = Info.Name + GetText(26590) + Info.PName;
			}
			else if (Info.Name.StartsWith(Info.P.ToString() + GetText(26600)))
			{
				text = Info.Name;
			}
			else
			{
				text = string.Format(GetText(26606), Info.P, Info.Name);
			}
			return text;
		}

		/// <summary>
		/// Applies the same rules to plain values, cleaning each part with FormatFileName. An empty
		/// pName is contained in any name, so the first branch is taken. An empty name with a
		/// non-empty pName returns just the cleaned pName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileName(double p, string name, string pName)
		{
			string text;
			if (name.Contains(pName))
			{
				if (name.StartsWith(p.ToString() + GetText(26600)))
				{
					text = FormatFileName(name);
				}
				else
				{
					text = string.Format(GetText(26606), p, FormatFileName(name));
				}
			}
			else if (name == "")
			{
				text = FormatFileName(pName) ?? "";
			}
			else
			{
				text = FormatFileName(name) + GetText(26590) + FormatFileName(pName);
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTempFilePath(BiliPInfo Pinfo)
		{
			// The temp path comes from the GetText(26624) format applied to TempDir, Av, P, Cid
			// and the lowercase Type name.
			return string.Format(GetText(26624), new object[]
			{
				PublicConfig.TempDir,
				Pinfo.Av,
				Pinfo.P,
				Pinfo.Cid,
				Pinfo.Type.ToString().ToLower()
			});
		}

		/// <summary>
		/// Tests four fixed substrings in order and returns PinYinConverter's result for the text
		/// paired with the first match. If none matches, it returns an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetProvinces(string name)
		{
			string text;
			if (name.Contains(GetText(26678)))
			{
				text = PinYinConverter.Get(GetText(26692));
			}
			else if (name.Contains(GetText(26712)))
			{
				text = PinYinConverter.Get(GetText(26724));
			}
			else if (name.Contains(GetText(26732)))
			{
				text = PinYinConverter.Get(GetText(26744));
			}
			else if (name.Contains(GetText(26752)))
			{
				text = PinYinConverter.Get(GetText(26764));
			}
			else
			{
				text = string.Empty;
			}
			return text;
		}

		/// <summary>
		/// CacheOption.OnLoad makes EndInit read the whole image into memory, which lets the
		/// finally block dispose the stream while the brush stays usable. Freeze lets the image be
		/// used from other threads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ImageBrush ImageFileToImageBrush(string filePath, Stretch Stretch = Stretch.UniformToFill)
		{
			FileStream fileStream = new FileStream(filePath, FileMode.Open);
			try
			{
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.StreamSource = fileStream;
				bitmapImage.EndInit();
				bitmapImage.Freeze();
				ImageBrush imageBrush = new ImageBrush();
				imageBrush.ImageSource = bitmapImage;
				imageBrush.Stretch = Stretch;
				return imageBrush;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
				}
			}
		}

		/// <summary>
		/// A missing key yields string.Empty rather than null, so callers that cast the result will
		/// receive a string in that case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object GetDicValue(Dictionary<string, object> dic, string key)
		{
			object result;
			if (dic.ContainsKey(key))
			{
				result = dic[key];
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// 释放 GetHbitmap 创建的 GDI 位图句柄
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// GetHbitmap creates a GDI bitmap that WPF copies from, and DeleteObject must release it
		/// or the handle leaks. The finally block frees it even when conversion fails; on
		/// IntPtr.Zero DeleteObject just returns false. The caller keeps ownership of the passed
		/// Bitmap, and a failure returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ImageSource ChangeBitmapToImageSource(System.Drawing.Bitmap bitmap)
		{
			ImageSource imageSource;
			IntPtr intPtr = IntPtr.Zero;
			try
			{
				intPtr = bitmap.GetHbitmap();
				imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			}
			catch
			{
				imageSource = null;
			}
			finally
			{
				DeleteObject(intPtr);
			}
			return imageSource;
		}

		/// <summary>
		/// Image.FromFile keeps the file locked until the image is disposed, so the bitmap is
		/// disposed in finally before the optional delete. Conversion errors are not caught in this
		/// overload, while a failed delete is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ImageSource ChangeBitmapToImageSource(string filePath, bool delFile = true)
		{
			System.Drawing.Bitmap bitmap = System.Drawing.Image.FromFile(filePath) as System.Drawing.Bitmap;
			IntPtr intPtr = IntPtr.Zero;
			ImageSource imageSource;
			try
			{
				intPtr = bitmap.GetHbitmap();
				imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				DeleteObject(intPtr);
				bitmap.Dispose();
			}
			if (delFile)
			{
				try
				{
					File.Delete(filePath);
				}
				catch
				{
				}
			}
			return imageSource;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsWinXPSystem()
		{
			return true;
		}

		/// <summary>
		/// TimeSpan.Hours is the hour within a day, so 90,000 seconds (1 day 1 hour) reports 1
		/// hour. 3725 seconds gives 1, 2 and 5 through the three-part format. The empty-string
		/// branch is reached only for negative input of 60 seconds or more, where Hours or Minutes
		/// is negative.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatSecondToHHmmss(int second)
		{
			TimeSpan timeSpan = new TimeSpan(0, 0, second);
			string text;
			if (timeSpan.Hours > 0)
			{
				text = string.Format(GetText(26772), timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
			else if (timeSpan.Hours == 0 && timeSpan.Minutes > 0)
			{
				text = string.Format(GetText(26820), timeSpan.Minutes, timeSpan.Seconds);
			}
			else if (timeSpan.Hours == 0 && timeSpan.Minutes == 0)
			{
				text = string.Format(GetText(26860), timeSpan.Seconds);
			}
			else
			{
				text = string.Empty;
			}
			return text;
		}

		/// <summary>
		/// Downloads the image with the configured user agent, 15-second timeouts and a fixed
		/// GetText(26318) header value, and returns a Bitmap. Any failure returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Bitmap GetBytesImage(string Url, bool CutEllipse = false)
		{
			Bitmap result;
			try
			{
				RestClient restClient = new RestClient(Url);
				restClient.UserAgent = PublicConfig.HTTP_UserAgent;
				restClient.ReadWriteTimeout = 15000;
				restClient.Timeout = 15000;
				RestRequest restRequest = new RestRequest(Method.GET);
				restRequest.AddHeader(GetText(25610), GetText(26318));
				IRestResponse restResponse = restClient.Execute(restRequest);
				byte[] raw = restResponse.RawBytes;
				if (raw == null)
				{
					result = new Bitmap(0, 0);
				}
				else
				{
					MemoryStream memoryStream = new MemoryStream(raw);
					System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream);
					// With CutEllipse set, the image is drawn through a clamped texture brush into
					// an ellipse that fills a new bitmap of the same size, and pixels outside the
					// ellipse stay transparent. The scale factors are 1 here because the two
					// rectangles are the same size.
					if (CutEllipse)
					{
						Size size = new Size(image.Width, image.Height);
						Rectangle rectangle = new Rectangle(0, 0, image.Width, image.Height);
						Bitmap bitmap = new Bitmap(size.Width, size.Height);
						using (Graphics graphics = Graphics.FromImage(bitmap))
						{
							using (TextureBrush textureBrush = new TextureBrush(image, WrapMode.Clamp, rectangle))
							{
								textureBrush.ScaleTransform((float)bitmap.Width / (float)rectangle.Width, (float)bitmap.Height / (float)rectangle.Height);
								graphics.SmoothingMode = SmoothingMode.AntiAlias;
								graphics.FillEllipse(textureBrush, new Rectangle(Point.Empty, size));
							}
						}
						image.Dispose();
						result = bitmap;
					}
					else
					{
						// A Bitmap built from a stream needs that stream for its whole lifetime,
						// which is why memoryStream is left open here.
						Bitmap bitmap2 = new Bitmap(memoryStream);
						image.Dispose();
						result = bitmap2;
					}
				}
			}
			catch
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Performs the same download without the extra header and without catching errors. It
		/// saves the image, or its ellipse crop, under PublicConfig.TempDir joined with
		/// PublicConfig.Random and returns that path. It returns null when the response has no
		/// bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileImage(string Url, bool CutEllipse = false)
		{
			RestClient restClient = new RestClient(Url);
			restClient.UserAgent = PublicConfig.HTTP_UserAgent;
			restClient.ReadWriteTimeout = 15000;
			restClient.Timeout = 15000;
			string text = PublicConfig.TempDir + GetText(428) + PublicConfig.Random;
			RestRequest restRequest = new RestRequest(Method.GET);
			IRestResponse restResponse = restClient.Execute(restRequest);
			byte[] raw = restResponse.RawBytes;
			if (raw == null)
			{
				return null;
			}
			MemoryStream memoryStream = new MemoryStream(raw);
			System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream);
			if (CutEllipse)
			{
				Size size = new Size(image.Width, image.Height);
				Rectangle rectangle = new Rectangle(0, 0, image.Width, image.Height);
				Bitmap bitmap = new Bitmap(size.Width, size.Height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					using (TextureBrush textureBrush = new TextureBrush(image, WrapMode.Clamp, rectangle))
					{
						textureBrush.ScaleTransform((float)bitmap.Width / (float)rectangle.Width, (float)bitmap.Height / (float)rectangle.Height);
						graphics.SmoothingMode = SmoothingMode.AntiAlias;
						graphics.FillEllipse(textureBrush, new Rectangle(Point.Empty, size));
					}
				}
				bitmap.Save(text);
				bitmap.Dispose();
				image.Dispose();
				return text;
			}
			image.Save(text);
			image.Dispose();
			return text;
		}

		/// <summary>
		/// Only the first character of the input is used: it is uppercased, given the
		/// GetText(26892) suffix, and compared with each DriveInfo.Name, so "d:\data" is matched by
		/// the letter d alone. When nothing matches, int.MaxValue is returned as a sentinel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetHardDiskSpace(string str_HardDiskName)
		{
			if (str_HardDiskName.Length > 1)
			{
				str_HardDiskName = str_HardDiskName.Substring(0, 1);
			}
			long num = int.MaxValue;
			str_HardDiskName = str_HardDiskName.ToUpper() + GetText(26892);
			foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
			{
				if (driveInfo.Name == str_HardDiskName)
				{
					num = driveInfo.TotalSize;
				}
			}
			return num;
		}

		/// <summary>
		/// Uses the same lookup but returns TotalFreeSpace, which counts all free space on the
		/// drive rather than the per-user amount in AvailableFreeSpace.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetHardDiskFreeSpace(string str_HardDiskName)
		{
			if (str_HardDiskName.Length > 1)
			{
				str_HardDiskName = str_HardDiskName.Substring(0, 1);
			}
			long num = int.MaxValue;
			str_HardDiskName = str_HardDiskName.ToUpper() + GetText(26892);
			foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
			{
				if (driveInfo.Name == str_HardDiskName)
				{
					num = driveInfo.TotalFreeSpace;
				}
			}
			return num;
		}

		/// <summary>
		/// Creates the parent directory of filePath when it is missing. Errors are ignored, so any
		/// problem surfaces at the later write to that path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CheckDownloadDir(string filePath)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(filePath);
				if (!fileInfo.Directory.Exists)
				{
					fileInfo.Directory.Create();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Writes the DWORD 9999 to a value named after the current process name plus
		/// GetText(26900), inside an existing HKEY_CURRENT_USER subkey. If that subkey does not
		/// exist, nothing is written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIEVer()
		{
			try
			{
				string text = Process.GetCurrentProcess().ProcessName + GetText(26900);
				RegistryKey currentUser = Registry.CurrentUser;
				RegistryKey registryKey = currentUser.OpenSubKey(GetText(26912), RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (registryKey == null)
				{
					return;
				}
				try
				{
					registryKey.SetValue(text, 9999);
					registryKey.Close();
				}
				catch (Exception ex)
				{
					Console.Write(ex.Message);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Encodes the bitmap as JPEG and returns it as Base64. Any failure is replaced by an
		/// exception that carries only the GetText(27080) message, so the original cause is lost.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetBase64FromImage(Bitmap bmp)
		{
			string result;
			try
			{
				MemoryStream memoryStream = new MemoryStream();
				bmp.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				byte[] array = new byte[memoryStream.Length];
				memoryStream.Position = 0L;
				memoryStream.Read(array, 0, (int)memoryStream.Length);
				memoryStream.Close();
				result = Convert.ToBase64String(array);
			}
			catch (Exception)
			{
				throw new Exception(GetText(27080));
			}
			return result;
		}

		/// <summary>
		/// Runs PublicConfig.UnzipFilePath with an argument string built from fixed texts around
		/// the two paths and waits for the process to exit. Double quotes are removed from both
		/// paths first. The exit code is not checked, and start failures are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Unzip(string zipPath, string toPath)
		{
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = PublicConfig.UnzipFilePath;
				process.StartInfo.Arguments = string.Concat(new string[]
				{
					GetText(25284),
					(zipPath ?? string.Empty).Replace("\"", string.Empty),
					GetText(27146),
					(toPath ?? string.Empty).Replace("\"", string.Empty),
					GetText(25284)
				});
				process.Start();
				process.WaitForExit();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The GetText(25284) text is stripped from the path first. BitConverter.ToString then
		/// gives uppercase hex pairs separated by hyphens, and the GetText(27156) text is removed
		/// from that. Errors print the message and return "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetSHA1Hash(string pathName)
		{
			string text = "";
			SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
			try
			{
				FileStream fileStream = new FileStream(pathName.Replace(GetText(25284), ""), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				byte[] array = sha1CryptoServiceProvider.ComputeHash(fileStream);
				fileStream.Close();
				string text2 = BitConverter.ToString(array);
				text2 = text2.Replace(GetText(27156), "");
				text = text2;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return text;
		}
	}
}
