/*
 * Turns a string and an integer selector into text through one shared decoder instance. Its static
 * constructor first stores a delegate to BuildKey, then creates the instance, which opens the
 * embedded resource named by BuildKey's result and reads key bytes from it. Decode XORs characters
 * with key-derived values, or returns the input unchanged when no such resource exists.
 */
#pragma warning disable

internal sealed class StringDecoder
{
    public static string DecodeString(string e, int m)
    {
        return ResourceDecoder.Instance.Decode(e, m);
    }

    // The same lookup under the names that 001 (Lookup) and 002 (StringTable2.GetString, ccbi) call.
    public static string Lookup(string e, int m) => DecodeString(e, m);
    public static string GetString(string e, int m) => DecodeString(e, m);
    public static string ccbi(string e, int m) => DecodeString(e, m);

    public static string BuildKey()
    {
        // Builds the resource name by XORing characters in place; res refers to the same array.
        char[] @as = ":,\u0017\u0017".ToCharArray();
        char[] res = @as;
        for (int m = res.Length; (m -= unchecked(-(~(-(930415300) + 445699089) + -484716212)) >> 1) >= unchecked((-(-1450780038 - -654303078) ^ -243416220) + 110160036 - -459969048); )
        {
            res[m] = (char)(res[m] ^ unchecked(-(~656729101 + 558839491 ^ 97889576)));
        }

        return new string(res);
    }

    private delegate string StringProvider();

    private sealed class ResourceDecoder
    {
        static readonly StringProvider keyProvider;
        public static readonly ResourceDecoder Instance;
        byte[] key;

        static ResourceDecoder()
        {
            // Must be set before Instance, because the private constructor calls keyProvider and
            // would find it null otherwise.
            keyProvider = new StringProvider(StringDecoder.BuildKey);
            Instance = new ResourceDecoder();
        }

        private ResourceDecoder()
        {
            var st = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(keyProvider());
            if (st != null)
            {
                // key stays null when the resource is absent, so Decode then passes text through.
                key = new byte[~unchecked(-~(~-(-768588331) - -373362876)) ^ 395225470];
                st.Read(key, unchecked(-(-~-275089691 + 275089690 << 3)), key.Length);
            }
        }

        public string Decode(string e, int m)
        {
            if (key == null)
            {
                return e; // no key is shipped: the text stays as it is
            }

            char[] @as = e.ToCharArray();
            for (int @do = @as.Length; (@do -= (unchecked(-~(~-(-1177316969) - -339468816 ^ 403161607) - -661454743) ^ -42618568) << 7 >> 7) >= unchecked(-(~(158858636 >> 2) + 636142861) + 275696848 - -320731353); )
            {
                // The key byte is picked by masking m and then ORed with the full m; the char cast
                // keeps only the low 16 bits.
                @as[@do] = (char)(@as[@do] ^ (key[m & unchecked(-(~-~(-780315349 - -174813936) ^ 41601389) - -644742813)] | m));
            }

            return new string(@as);
        }
    }
}
