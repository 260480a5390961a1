/*
 * Searches three locations in turn for a license file, reads a name and key from it, and hands
 * them to Register, which checks them through LicenseRecord and sets the Licensed, UpdateExpiry,
 * Enabled and Watermarked flags. Register can throw PDFViewerException for an exhausted limit or
 * an expired evaluation name, and shows a notice for some name markers. BuildLicenseInfo only
 * reads the flags, so it reports whatever the last registration left. The notice counter is static
 * and shared by all instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Bytescout.PDFViewer;

internal class LicenseLoader
	{
		/// <summary>
		/// Until Register succeeds, an instance counts as unlicensed, enabled and watermarked.
		/// </summary>
		private bool licensed = false;
		private DateTime expiry = new DateTime();
		private bool enabled = true;
		private bool watermarked = true;
		private static long noticeCount;

		internal const string ProductName = "PDF Viewer SDK";

		internal const short ProductCode = 12899;

		internal const string GuiSuffix = "_FORGUI";

		internal bool Licensed
		{
			get
			{
				return this.licensed;
			}
			set
			{
				this.licensed = value;
			}
		}

		internal DateTime UpdateExpiry
		{
			get
			{
				return this.expiry;
			}
			set
			{
				this.expiry = value;
			}
		}

		internal bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		internal bool Watermarked
		{
			get
			{
				return this.watermarked;
			}
			set
			{
				this.watermarked = value;
			}
		}

		/// <summary>
		/// The user's roaming application data folder is tried first, then the machine-wide one,
		/// then the assembly's own folder; the first file found is the only one read, and if none
		/// exists the defaults stay.
		/// </summary>
		internal LicenseLoader()
		{
			string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BytescoutPDFViewer"), "pdfviewer2.sdk");
			if (File.Exists(path))
			{
				this.ReadLicenseFile(path);
				return;
			}
			path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BytescoutPDFViewer"), "pdfviewer2.sdk");
			if (File.Exists(path))
			{
				this.ReadLicenseFile(path);
				return;
			}
			string location = Assembly.GetExecutingAssembly().Location;
			// Location is empty when the assembly was loaded without a file on disk, so there is
			// no folder to look in.
			if (string.IsNullOrEmpty(location))
			{
				return;
			}
			path = Path.Combine(Path.GetDirectoryName(location), "pdfviewer2.sdk");
			if (!File.Exists(path))
			{
				return;
			}
			this.ReadLicenseFile(path);
		}

		private void ReadLicenseFile(string path)
		{
			// I/O errors from reading are not caught and propagate out of the constructor.
			string[] array = File.ReadAllLines(path);
			string name = null;
			string key = null;
			for (int i = 0; i < array.Length; i++)
			{
				// Lines are trimmed before the case-sensitive prefix test, and a later "Name:" or
				// "Key:" line overwrites an earlier one.
				string text = array[i].Trim();
				if (text.StartsWith("Name:"))
				{
					int num = text.IndexOf(":", StringComparison.InvariantCultureIgnoreCase);
					if (num != -1)
					{
						name = text.Substring(num + 1).Trim();
					}
				}
				else if (text.StartsWith("Key:"))
				{
					int num2 = text.IndexOf(":", StringComparison.InvariantCultureIgnoreCase);
					if (num2 != -1)
					{
						key = text.Substring(num2 + 1).Trim();
					}
				}
			}
			// An unlabelled file falls back to position: lines "A" and "B" give name "A" and key
			// "B".
			if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(key) && array.Length >= 2)
			{
				name = array[0].Trim();
				key = array[1].Trim();
			}
			// A missing name or key skips registration and keeps the current flags.
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			if (string.IsNullOrEmpty(key))
			{
				return;
			}
			this.Register(name, key);
		}

		internal void Register(string name, string key)
		{
			LicenseRecord record = new LicenseRecord
			{
				bukx = 12899,
				Name = name,
				Key = key
			};
			bool limitExhausted = false;
			DateTime expiryDate = default(DateTime);
			this.Licensed = record.apby(ref limitExhausted, ref expiryDate);
			this.UpdateExpiry = expiryDate;
			// An invalid license with its limit used up throws; any other invalid license returns
			// quietly, still keeping the expiry date the check reported.
			if (!this.Licensed && limitExhausted)
			{
				throw new PDFViewerException("Exhausted limit");
			}
			if (!this.Licensed)
			{
				return;
			}
			// Enabled and Watermarked come from the record only for a valid license.
			this.Enabled = record.apbe;
			this.Watermarked = record.apbf;
			// The name tests ignore case; a name with "EVAL" but without "-EC-" is rejected only
			// while RuntimeFlags.buqn is true and no debugger is attached.
			if (name.IndexOf("EVAL", StringComparison.InvariantCultureIgnoreCase) > -1 && name.IndexOf("-EC-", StringComparison.InvariantCultureIgnoreCase) == -1 && RuntimeFlags.buqn && !Debugger.IsAttached)
			{
				throw new PDFViewerException("This trial version has expired. Please download the newer version.");
			}
			// These marker checks are case-sensitive, and both markers lead to the same notice.
			if (name.Contains("-TEMP-"))
			{
				this.ShowNotice();
				return;
			}
			if (name.Contains("-TSD-"))
			{
				this.ShowNotice();
			}
		}

		/// <summary>
		/// The notice is shown only while the shared counter is zero, and incrementing it stops
		/// later calls from any instance.
		/// </summary>
		internal void ShowNotice()
		{
			long count = Interlocked.Read(ref LicenseLoader.noticeCount);
			if (count != 0L)
			{
				return;
			}
			Interlocked.Increment(ref LicenseLoader.noticeCount);
			Notifier.Show(StringDecoder.Lookup("", 63741));
		}

		internal void Pause(long delay = 0L)
		{
			int milliseconds = 0;
			if (milliseconds > 0)
			{
				using (AutoResetEvent autoResetEvent = new AutoResetEvent(false))
				{
					autoResetEvent.WaitOne(milliseconds);
				}
			}
		}

		internal LicenseInfo BuildLicenseInfo(string licenseText)
		{
			string licenseType = this.Licensed ? "Baseline" : StringDecoder.Lookup("", 63506);
			string updatesExpireOn;
			if (this.Licensed)
			{
				// Year 1 means UpdateExpiry still holds the default DateTime, so no date was ever
				// reported.
				updatesExpireOn = (this.UpdateExpiry.Year == 1) ? StringDecoder.Lookup("", 57682) : this.UpdateExpiry.ToShortDateString();
			}
			else
			{
				updatesExpireOn = (this.UpdateExpiry.Year != 1) ? this.UpdateExpiry.ToShortDateString() : StringDecoder.Lookup("", 59839);
			}
			string limitType = StringDecoder.Lookup("", 58697);
			string limitTerm = StringDecoder.Lookup("", 61572);
			long limit = -1L;
			long remainder = -1L;
			// The pattern masks whatever sits between "Key:" and a CRLF followed by "Name:", at
			// most 24 times: "Key:ABC\r\nName:X" becomes "Key:*CENSORED*\r\nName:X", while text
			// with the Name line first is left unchanged.
			Regex regex = new Regex("(?<=Key:).*(?=\r\nName:)");
			string license_key = regex.Replace(licenseText ?? string.Empty, "*CENSORED*", 24);
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			return new LicenseInfo
			{
				LicenseType = licenseType,
				UpdatesExpireOn = updatesExpireOn,
				LimitType = limitType,
				LimitTerm = limitTerm,
				Limit = limit,
				Remainder = remainder,
				LicenseKey = license_key,
				DLLVersion = version
			};
		}
	}
