// BlockTransformer's parts, joined to the served Portable.BouncyCastle: BlockTransformer is its RsaEngine
// under other names; TransformEngine is its RsaCoreEngine, FlagBase (GlobalUsings.cs) its ICipherParameters.
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;

/// <summary>The asymmetric block cipher that BlockTransformer is; nothing calls through it.</summary>
internal interface TransformBase
{
}

internal class TransformEngine : RsaCoreEngine
{
    public void Initialize(bool forEncryption, ICipherParameters parameters)
    {
        Init(forEncryption, parameters);
    }
}
