/*
 * Collects diagnostic information for a converter and writes per-file debug logs. External tools
 * are version-checked by running them and matching their console output against a regex. Binaries
 * are identified either by a regex over their printable text or by an MD5 checksum. Both of those
 * file readers fall back to a copy under tempPath when the first read throws. Logging and the
 * assembly-attribute properties report on the running program itself.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Security;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace PSXVCD
{
	class Debugger
	{
		/// <summary>
		/// Working folder shared by the copy-and-retry fallbacks and by log, built by appending to
		/// the system temp path.
		/// </summary>
		public string tempPath = System.IO.Path.GetTempPath() + "PSXVCD";
		/// <summary>
		/// log writes nothing unless this is set.
		/// </summary>
		public bool enabled = false;
		public string lastDebugMessage = "";

		/// <summary>
		/// Runs the tool with the given arguments and returns its lowercase file name, a space, and
		/// the first regex match, e.g. "tool.exe 1.2"; the text after the space is "missing" or
		/// "unsupported" when nothing matched.
		/// </summary>
		public string GetToolVersion(string toolPath, string toolArguments, string regexToMatch)
		{
			//return 'unsupported' if any error
			//return 'missing' if file is missing
			
			string input = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location.ToString()) + @"\tools\" + toolPath;
			// If the process cannot start, the catch leaves this value as it is, so a missing file
			// still reports "missing".
			string version = "unsupported";

			//this is just to give more information for the error space
			if (!System.IO.File.Exists(input)) { version = "missing"; }

			try
			{
				using (Process p = new Process()
				{
					StartInfo = new ProcessStartInfo()
					{
						FileName = input,
						Arguments = toolArguments,
						UseShellExecute = false,
						RedirectStandardOutput = true,
						RedirectStandardError = true,
						RedirectStandardInput = true,
						CreateNoWindow = true,
					}
				})
				{
					p.Start();
					// Closing stdin means a tool that waits for input sees end of file instead of
					// hanging.
					p.StandardInput.Close();

					while (!p.StandardOutput.EndOfStream)
					{
						string line = p.StandardOutput.ReadLine();
						if (line.Trim() != "" && Regex.IsMatch(line, regexToMatch))
						{
							//found it, trim output and break
							Regex r = new Regex(regexToMatch);
							version = r.Match(line).Value;
							break;
						
						}
					}
					// The rest of stdout is drained after a match, so the tool is not left blocked
					// on a full pipe while stderr is read.
					p.StandardOutput.ReadToEnd();

					// Stderr is scanned even after a stdout match, so a match on stderr replaces
					// the stdout one.
					while (!p.StandardError.EndOfStream)
					{
						string line = p.StandardError.ReadLine();
						if(line.Trim() != "" && Regex.IsMatch(line, regexToMatch))
						{
							//found it, trim output and break
							Regex r = new Regex(regexToMatch);
							version = r.Match(line).Value;
							break;
						}
					}
				}
			}
			catch
			{
				
			}
			// The version is appended to the name, never returned alone, unlike the other getters.
			return System.IO.Path.GetFileName(toolPath).ToLower() + " " + version;
		}

		/// <summary>
		/// Reads the whole binary as text and returns the first match of the configured regex,
		/// "missing" if the file is absent, or an exception message if both attempts fail.
		/// </summary>
		public string GetPopStarterVersion(string binary, bool second_attempt = false)
		{
			string version = "unsupported";
			if(!System.IO.File.Exists(binary)) { return "missing"; }

			try
			{
				string input;

				using (System.IO.FileStream stream = new System.IO.FileStream(binary, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					using (System.IO.BinaryReader bin = new System.IO.BinaryReader(stream))
					{
						// Convert.ToInt32 throws for files over 2 GB, which sends control to the
						// catch.
						input = Convert.ToBase64String(bin.ReadBytes(Convert.ToInt32(stream.Length)));
					}
				}

				// ASCII decoding turns every byte above 127 into '?', which the filter below keeps
				// as printable.
				string output = Encoding.ASCII.GetString(Convert.FromBase64String(input));

				//trim whitespaces, non-printables
				output = Regex.Replace(output, @"[^ -~]+", string.Empty);

				string regexString = PSXVCD.Properties.Settings.Default.regexPopStarter;

				if(output.Trim() != "" && Regex.IsMatch(output, regexString))
				{
					Regex r = new Regex(regexString);
					version = r.Match(output).Value;
				}
			}
			catch(Exception e)
			{
				version = e.Message;

				//try temporary workaround to overcome exception 'Path too long'
				if (!second_attempt)
				{
					if (!Directory.Exists(tempPath)) { Directory.CreateDirectory(tempPath); }
					File.Copy(binary, tempPath + @"\" + System.IO.Path.GetFileName(binary), true);
					version = GetPopStarterVersion(tempPath + @"\" + System.IO.Path.GetFileName(binary), true);
					File.Delete(tempPath + @"\" + System.IO.Path.GetFileName(binary));
				}
			}
			return version;
		}

		/// <summary>
		/// Returns the file's MD5 as 32 lowercase hex digits, "missing", or an exception message,
		/// with the same single temp-copy retry as GetPopStarterVersion.
		/// </summary>
		public string GetMd5Hash(string binary, bool second_attempt = false)
		{
			string checksum = "unsupported";
			if (!System.IO.File.Exists(binary)) { return "missing"; }

			try
			{
				using (var md5Hash = MD5.Create())
				{
					using (var stream = System.IO.File.OpenRead(binary))
					{
						// BitConverter gives "D4-1D-..."; the dashes are removed and the letters
						// lowered.
						return BitConverter.ToString(md5Hash.ComputeHash(stream)).Replace("-", "").ToLower();
					}
				}
			}
			catch (Exception e)
			{
				checksum = e.Message;

				//try temporary workaround to overcome exception 'Path too long'
				if (!second_attempt)
				{
					if (!Directory.Exists(tempPath)) { Directory.CreateDirectory(tempPath); }
					File.Copy(binary, tempPath + @"\" + System.IO.Path.GetFileName(binary), true);
					checksum = GetMd5Hash(tempPath + @"\" + System.IO.Path.GetFileName(binary), true);
					File.Delete(tempPath + @"\" + System.IO.Path.GetFileName(binary));
				}
			}
			return checksum;
		}

		/// <summary>
		/// Appends msg to the log only when logging is enabled, the trimmed text is non-empty, and
		/// it differs from the last message stored on that fileToConvert.
		/// </summary>
		public void log(FileToConvert fileToConvert, string msg)
		{
			if (enabled)
			{
				msg = msg.Trim();
				if (msg.Length > 0 && msg.Trim() != fileToConvert.lastDebugMessage)
				{
					try
					{
						fileToConvert.lastDebugMessage = msg.Trim();
						// There is one log file per converted file, named after its file name
						// without the extension. Files whose names differ only in extension share
						// a log. Debugger is assumed to have already created tempPath; if it hasn't,
						// the append fails and is silently skipped.
						StreamWriter w = File.AppendText(tempPath + @"\" + System.IO.Path.GetFileNameWithoutExtension(fileToConvert.text) + ".txt");
						// Format "G" writes the local date and time in the current culture's
						// general long form before the message.
						w.WriteLine(String.Format("{0:G}: {1}", DateTime.Now, msg));
						w.Close();
					}
					catch
					{
						//just skip debug message
					}
				}
			}
		}
		
		/// <summary>
		/// Falls back to the assembly file name without extension when the title attribute is
		/// absent or empty.
		/// </summary>
		public string AssemblyTitle
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
				{
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					if (titleAttribute.Title != "")
					{
						return titleAttribute.Title;
					}
				}
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		public string AssemblyVersionMajor
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return version.Major.ToString();
			}
		}

		public string AssemblyVersionMinor
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return version.Minor.ToString();
			}
		}

		/// <summary>
		/// Version.Revision is the fourth component, while Build below is the third.
		/// </summary>
		public string AssemblyVersionRevision
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return version.Revision.ToString();
			}
		}
		public string AssemblyVersionBuild
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return version.Build.ToString();
			}
		}

		/// <summary>
		/// Like the properties below, returns an empty string when the attribute is absent, rather
		/// than null.
		/// </summary>
		public string AssemblyDescription
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
	}
}
