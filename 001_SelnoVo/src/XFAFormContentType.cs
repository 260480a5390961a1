// The kinds of packet in an XFA form.
internal enum XFAFormContentType
{
    Config,
    ConnectionSet,
    Datasets,
    Form,
    LocaleSet,
    Postamble,
    Preamble,
    Schema,
    Template,
    Xfdf,
    Xmpmeta,
    XdpOpening,
    XdpClosing,
    PDFSecurity
}
