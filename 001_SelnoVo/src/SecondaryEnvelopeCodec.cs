/// <summary>
/// Matches PrimaryEnvelopeCodec except that CreateEnvelope passes CipherFactory.aeam(bsyu) instead
/// of aeak to builder.aeab; the name-based KeyProvider.ahaj.ahaq lookup and the aeah call are the
/// same.
/// </summary>
internal class SecondaryEnvelopeCodec : EnvelopeCodec
{
	public SecondaryEnvelopeCodec(string name, byte[] key, int length) : base(name, key, length)
	{
	}

	public SecondaryEnvelopeCodec(string name, KeyMaterial material) : base(name, material)
	{
	}

	internal override EnvelopeData CreateEnvelope(string name)
	{
		EnvelopeBuilder builder = new EnvelopeBuilder();
		builder.aeab(CipherFactory.aeam(bsyu), bsyv, bsyw);
		return builder.aeah(name, KeyProvider.ahaj.ahaq(name));
	}
}
