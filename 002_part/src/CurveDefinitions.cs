/*
 * Holds three fixed J-PAKE prime-order groups. Each is built once, during static initialization,
 * from three hexadecimal strings read from StringTable2 and parsed in order as the prime p, the
 * subgroup order q and the generator g; despite the names, these are integer groups rather than
 * elliptic curves.
 */
using CurveParameters = Org.BouncyCastle.Crypto.Agreement.JPake.JPakePrimeOrderGroup;

internal class CurveDefinitions {
    public CurveDefinitions() {
    }
    /// <summary>
    /// Passing true skips BouncyCastle's primality and generator checks, so the values are not
    /// validated here; a string that is not valid hex makes BigInteger throw while the type
    /// initializes.
    /// </summary>
    public static readonly CurveParameters PrimaryCurve = new CurveParameters(new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 61360), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 61327), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 58877), 16), true);
    /// <summary>
    /// Built the same way as PrimaryCurve, from its own three string-table entries.
    /// </summary>
    public static readonly CurveParameters SecondaryCurve = new CurveParameters(new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 58142), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 58179), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 58519), 16), true);
    /// <summary>
    /// Built the same way as PrimaryCurve, from its own three string-table entries.
    /// </summary>
    public static readonly CurveParameters TertiaryCurve = new CurveParameters(new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 60249), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 60281), 16), new Org.BouncyCastle.Math.BigInteger(StringTable2.GetString("", 60389), 16), true);
}
