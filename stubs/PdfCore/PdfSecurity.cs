// Stand-in for the PDF SDK writer's document security (PdfDocument3.bzkp): the encryption the document was
// read with (capd) and its permission flags (bjpt, the /P entry). The writer saves without encryption.
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;

internal sealed class PdfSecurity
{
    private int permissions = -1;

    internal EncryptionLevel capd { get; set; }

    internal int bjpt()
    {
        return permissions;
    }

    // The SDK family's names: GetPermissions is bjpt, Level and EncryptionMode are capd; Remove saves the
    // document without encryption (as the writer always does).
    internal int GetPermissions() => bjpt();

    internal EncryptionLevel Level
    {
        get { return capd; }
        set { capd = value; }
    }

    internal EncryptionLevel EncryptionMode => capd;

    internal void Remove()
    {
        capd = EncryptionLevel.None;
    }

    // Reads the /Encrypt dictionary of the file (the password has already been found right).
    internal static PdfSecurity Read(byte[] data, string password)
    {
        var security = new PdfSecurity();
        using (var document = new Document { Pdf = PdfDocument.Open(data, new ParsingOptions { UseLenientParsing = true, Password = password }) })
        {
            if (!(document.Resolve(document.Pdf.Structure.Trailer.EncryptionToken) is DictionaryToken encryption))
                return security;
            if (encryption.TryGet(NameToken.P, out NumericToken p))
                security.permissions = unchecked((int)p.Long); // /P may be written unsigned (4294967292 for -4)
            int version = encryption.TryGet(NameToken.V, out NumericToken v) ? v.Int : 0;
            int length = encryption.TryGet(NameToken.Length, out NumericToken l) ? l.Int : 40;
            bool aes = encryption.TryGet(NameToken.Create("CF"), out DictionaryToken filters)
                && filters.TryGet(NameToken.Create("StdCF"), out DictionaryToken standard)
                && standard.TryGet(NameToken.Cfm, out NameToken method) && method.Data == "AESV2";
            security.capd = version >= 5 ? EncryptionLevel.AES_256Bit
                : version == 4 && aes ? EncryptionLevel.AES_128Bit
                : version >= 2 && length > 40 ? EncryptionLevel.RC4_128Bit
                : EncryptionLevel.RC4_40Bit;
        }
        return security;
    }
}
