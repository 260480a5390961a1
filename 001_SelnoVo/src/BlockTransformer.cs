/*
 * Wraps a lazily created TransformEngine: Initialize builds it on first use and passes the mode
 * and parameters through, and Process runs input conversion, block processing and output
 * conversion in that order.
 */
using System;
internal class BlockTransformer : TransformBase
{
    private TransformEngine engine;
    public string Name
    {
        get
        {
            return StringDecoder.Lookup("", 61670);
        }
    }
    public void Initialize(bool forEncryption, FlagBase parameters)
    {
        // Later calls reinitialize the same engine.
        if (engine == null)
        {
            engine = new TransformEngine();
        }
        engine.Initialize(forEncryption, parameters);
    }
    /// <summary>
    /// Initialize must run first.
    /// </summary>
    public int GetInputBlockSize()
    {
        return engine.GetInputBlockSize();
    }
    public int GetOutputBlockSize()
    {
        return engine.GetOutputBlockSize();
    }
    public byte[] Process(byte[] input, int offset, int length)
    {
        // Process is unusable before Initialize.
        if (engine == null)
        {
            throw new InvalidOperationException(StringDecoder.Lookup("", 61925));
        }
        return engine.ConvertOutput(engine.ProcessBlock(engine.ConvertInput(input, offset, length)));
    }
}
