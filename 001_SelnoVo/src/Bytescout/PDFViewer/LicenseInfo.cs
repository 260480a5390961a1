/*
 * Holds a snapshot of license details as text and counters, filled only from inside the assembly
 * because every setter is internal, and renders it as a readable block of labelled lines.
 */
namespace Bytescout.PDFViewer
{
	public class LicenseInfo
	{
		private string licenseType;

		private string updatesExpireOn;

		private string limitType;

		private string limitTerm;

		/// <summary>
		/// Limit and Remainder are signed so that -1 can stand for no value; BuildLicenseInfo sets
		/// both to -1.
		/// </summary>
		private long limit;

		private long remainder;

		private string licenseKey;

		private string dllVersion;

		public string LicenseType
		{
			get
			{
				return this.licenseType;
			}
			internal set
			{
				this.licenseType = value;
			}
		}

		public string UpdatesExpireOn
		{
			get
			{
				return this.updatesExpireOn;
			}
			internal set
			{
				this.updatesExpireOn = value;
			}
		}

		public string LimitType
		{
			get
			{
				return this.limitType;
			}
			internal set
			{
				this.limitType = value;
			}
		}

		public string LimitTerm
		{
			get
			{
				return this.limitTerm;
			}
			internal set
			{
				this.limitTerm = value;
			}
		}

		public long Limit
		{
			get
			{
				return this.limit;
			}
			internal set
			{
				this.limit = value;
			}
		}

		public long Remainder
		{
			get
			{
				return this.remainder;
			}
			internal set
			{
				this.remainder = value;
			}
		}

		public string LicenseKey
		{
			get
			{
				return this.licenseKey;
			}
			internal set
			{
				this.licenseKey = value;
			}
		}

		public string DLLVersion
		{
			get
			{
				return this.dllVersion;
			}
			internal set
			{
				this.dllVersion = value;
			}
		}

		/// <summary>
		/// Formats the eight properties in declaration order, one "Label: value" pair per line,
		/// joined with CRLF; a null string property prints as nothing after its label.
		/// </summary>
		public override string ToString()
		{
			object[] args =
			{
				this.LicenseType,
				this.UpdatesExpireOn,
				this.LimitType,
				this.LimitTerm,
				this.Limit,
				this.Remainder,
				this.LicenseKey,
				this.DLLVersion
			};
			return string.Format("LicenseType: {0}\r\nUpdatesExpireOn: {1}\r\nLimitType: {2}\r\nLimitTerm: {3}\r\nLimit: {4}\r\nRemainder: {5}\r\nLicenseKey: {6}\r\nDLLVersion: {7}", args);
		}
	}
}
