// Hidden-string holder for PropertiesExtractXFDF: the panel's captions, names, tool tips, formats, messages, save
// dialog texts, settings keys and registration name and key. The key is not shipped, so each answers "".
internal static class thys
{
    internal static readonly string AccessibleDescriptionText = "";

    internal static readonly string BtnCloseName = "";

    internal static readonly string BtnCloseText = "";

    internal static readonly string BtnCloseToolTip = "";

    internal static readonly string BtnExtractName = "";

    internal static readonly string BtnExtractText = "";

    internal static readonly string BtnExtractToolTip = "";

    internal static readonly string CmsSelectionName = "";

    internal static readonly string ControlName = "";

    internal static readonly string FontName = "";

    internal static readonly string GrpSelectionName = "";

    internal static readonly string GrpSelectionText = "";

    internal static readonly string LblFooterName = "";

    internal static readonly string LblFooterText = "";

    internal static readonly string LblSelectionName = "";

    internal static readonly string LblSelectionToolTip = "";

    internal static readonly string LblToName = "";

    internal static readonly string LblToText = "";

    internal static readonly string MnuCopyFirstFormatName = "";

    internal static readonly string MnuCopyFirstFormatText = "";

    internal static readonly string MnuCopySecondFormatName = "";

    internal static readonly string MnuCopySecondFormatText = "";

    internal static readonly string MnuCopyThirdFormatName = "";

    internal static readonly string MnuCopyThirdFormatText = "";

    internal static readonly string MnuSelectionHeaderName = "";

    internal static readonly string MnuSelectionHeaderText = "";

    internal static readonly string MnuSeparatorName = "";

    internal static readonly string NumPageFromName = "";

    internal static readonly string NumPageFromToolTip = "";

    internal static readonly string NumPageToName = "";

    internal static readonly string NumPageToToolTip = "";

    internal static readonly string PnlExtractName = "";

    internal static readonly string RbCurrentPageName = "";

    internal static readonly string RbCurrentPageText = "";

    internal static readonly string RbCurrentPageToolTip = "";

    internal static readonly string RbPageRangeName = "";

    internal static readonly string RbPageRangeText = "";

    internal static readonly string RbPageRangeToolTip = "";

    internal static readonly string r0k = "";

    internal static readonly string r0s = "";

    internal static readonly string r13 = "";

    internal static readonly string r14 = "";

    internal static readonly string r15 = "";

    internal static readonly string r19 = "";

    internal static readonly string r25 = "";

    internal static readonly string r26 = "";

    internal static readonly string r27 = "";

    internal static readonly string r28 = "";

    internal static readonly string r29 = "";

    internal static readonly string r30 = "";

    internal static readonly string r36 = "";

    internal static readonly string r37 = "";

    internal static readonly string r38 = "";

    internal static readonly string r39 = "";

    internal static readonly string r40 = "";

    internal static readonly string r41 = "";

    internal static readonly string r42 = "";

    internal static readonly string r43 = "";

    internal static readonly string r44 = "";

    internal static readonly string r45 = "";

    internal static readonly string r46 = "";

    internal static readonly string r78 = "";

    internal static readonly string r84 = "";

    internal static readonly string r86 = "";

    internal static readonly string s6 = "";
}
