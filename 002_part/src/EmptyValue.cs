/*
 * A status object with no data, returned by ReadEntry for unmatched tags.
 */
using wi = Org.BouncyCastle.Ocsp.CertificateStatus;

internal class EmptyValue : wi
{
	public EmptyValue()
	{
	}
}
