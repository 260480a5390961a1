/*
 * Holds one hit that Scan recorded: the policy's id (in Type), description and locale, the
 * confidence given, the zero-based page, the matched region and its text. Scan fills it through
 * the public setters, and BuildReport and ToString read it back.
 */
using System;
using System.Drawing;
using System.Security.Policy;

internal class SensitiveMatch
{
    private string type;

    private string policyDescription;

    private string policyLocale;

    /// <summary>
    /// Either the pattern's own Confidence, or 50 when the pattern's keywords were all absent from
    /// the page.
    /// </summary>
    private int confidence;

    /// <summary>
    /// Zero-based, as Scan assigns it; the text report adds one when printing.
    /// </summary>
    private int pageIndex;

    /// <summary>
    /// Region returned by the engine's FindAll for the match, in the engine's page coordinates.
    /// </summary>
    private RectangleF bounds;

    private string matchedText;

    public string Type
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }

    public string PolicyDescription
    {
        get
        {
            return this.policyDescription;
        }
        set
        {
            this.policyDescription = value;
        }
    }

    public string PolicyLocale
    {
        get
        {
            return this.policyLocale;
        }
        set
        {
            this.policyLocale = value;
        }
    }

    public int Confidence
    {
        get
        {
            return this.confidence;
        }
        set
        {
            this.confidence = value;
        }
    }

    public int PageIndex
    {
        get
        {
            return this.pageIndex;
        }
        set
        {
            this.pageIndex = value;
        }
    }

    public RectangleF Bounds
    {
        get
        {
            return this.bounds;
        }
        set
        {
            this.bounds = value;
        }
    }

    public string MatchedText
    {
        get
        {
            return this.matchedText;
        }
        set
        {
            this.matchedText = value;
        }
    }

    /// <summary>
    /// Produces "Type - (Confidence, PageIndex) - MatchedText - Bounds" using the current culture
    /// and the default RectangleF text; the page index stays zero-based.
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0} - ({1}, {2}) - {3} - {4}", new object[]
        {
            this.Type,
            this.Confidence,
            this.PageIndex,
            this.MatchedText,
            this.Bounds
        });
    }
}
