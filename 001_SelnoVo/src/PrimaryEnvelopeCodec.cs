/// <summary>
/// Subclasses EnvelopeCodec with both base constructors; each CreateEnvelope call builds a new
/// EnvelopeBuilder, calls aeab with CipherFactory.aeak(bsyu), bsyv and bsyw, then returns
/// aeah(name, KeyProvider.ahaj.ahaq(name)).
/// </summary>
internal class PrimaryEnvelopeCodec : EnvelopeCodec
{
	public PrimaryEnvelopeCodec(string name, byte[] key, int length) : base(name, key, length)
	{
	}

	public PrimaryEnvelopeCodec(string name, KeyMaterial material) : base(name, material)
	{
	}

	internal override EnvelopeData CreateEnvelope(string name)
	{
		EnvelopeBuilder builder = new EnvelopeBuilder();
		builder.aeab(CipherFactory.aeak(bsyu), bsyv, bsyw);
		return builder.aeah(name, KeyProvider.ahaj.ahaq(name));
	}
}
