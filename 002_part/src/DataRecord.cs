/*
 * Wraps an OCSP SingleResponse and exposes its certificate ID, status, update times and
 * extensions. ReadEntry chooses a CertificateStatus subclass from the status tag.
 */
using qg = Org.BouncyCastle.X509.X509ExtensionBase;
using bsl = Org.BouncyCastle.Asn1.Ocsp.SingleResponse;
using wh = Org.BouncyCastle.Ocsp.CertificateID;
using bry = Org.BouncyCastle.Asn1.Ocsp.CertStatus;
using bsi = Org.BouncyCastle.Asn1.Ocsp.RevokedInfo;
using tc = Org.BouncyCastle.Utilities.Date.DateTimeObject;
using bnm = Org.BouncyCastle.Asn1.X509.X509Extensions;

internal class DataRecord : qg
{
	internal readonly bsl Source;

	public DataRecord(bsl source)
	{
		Source = source;
	}

	public wh CreateHandle()
	{
		return new wh(Source.CertId);
	}

	public object ReadEntry()
	{
		bry entry = Source.CertStatus;
		// Tag 0 returns null rather than an object, tag 1 wraps the revocation data, and any other
		// tag becomes an EmptyValue.
		if (entry.TagNo == 0)
		{
			return null;
		}
		if (entry.TagNo == 1)
		{
			return new TimedCounter(bsi.GetInstance(entry.Status));
		}
		return new EmptyValue();
	}

	public System.DateTime LastUpdated
	{
		get
		{
			return Source.ThisUpdate.ToDateTime();
		}
	}

	public tc Token
	{
		get
		{
			// NextUpdate is optional in the response, so Token is null when it is absent.
			if (Source.NextUpdate != null)
			{
				return new tc(Source.NextUpdate.ToDateTime());
			}
			return null;
		}
	}

	public bnm Metadata
	{
		get
		{
			return Source.SingleExtensions;
		}
	}

	/// <summary>
	/// Feeds the base class's extension lookups from the response's single extensions.
	/// </summary>
	protected override bnm GetX509Extensions()
	{
		return Metadata;
	}
}
