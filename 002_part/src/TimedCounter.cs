/*
 * Wraps an OCSP RevokedInfo, built either from parsed data or from a time and a CrlReason code. It
 * exposes the time and the optional reason.
 */
using wi = Org.BouncyCastle.Ocsp.CertificateStatus;
using bsi = Org.BouncyCastle.Asn1.Ocsp.RevokedInfo;
using bhy = Org.BouncyCastle.Asn1.DerGeneralizedTime;
using bln = Org.BouncyCastle.Asn1.X509.CrlReason;

internal class TimedCounter : wi
{
	internal readonly bsi Payload;

	public TimedCounter(bsi payload)
	{
		Payload = payload;
	}

	public TimedCounter(System.DateTime stamp, int counter)
	{
		Payload = new bsi(new bhy(stamp), new bln(counter));
	}

	public System.DateTime Stamp
	{
		get
		{
			return Payload.RevocationTime.ToDateTime();
		}
	}

	public bool HasCounter
	{
		get
		{
			return Payload.RevocationReason != null;
		}
	}

	public int Counter
	{
		get
		{
			// The reason is optional, so check HasCounter first, because reading Counter without a
			// reason throws InvalidOperationException.
			if (Payload.RevocationReason == null)
			{
				throw new System.InvalidOperationException(StringTable2.ccbi("", 59720));
			}
			return Payload.RevocationReason.Value.IntValue;
		}
	}
}
