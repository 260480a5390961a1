// Stand-in for the PDF SDK page reader's content positions (outside code): where in the page's content
// streams each show-text, path and image operation stands. The decoded bytes of each stream are read token by
// token; a span runs from the first operand of an operation (for a path, of its first construction operator) to
// the end of its operator. The k-th text, path and image span belongs to the k-th text run, painted path and
// placed image that PageContent reads through PdfPig (the same order as PageContent.Order).
using System.Collections.Generic;
using System.Text;
using UglyToad.PdfPig.Tokens;

/// <summary>Bytes [Start, End) of the decoded content stream that is object ObjectNumber.</summary>
internal sealed class OperationSpan
{
    internal int ObjectNumber, Start, End;
}

internal sealed class ContentSpans
{
    internal readonly List<OperationSpan> Text = new List<OperationSpan>();
    internal readonly List<OperationSpan> Paths = new List<OperationSpan>();
    internal readonly List<OperationSpan> Images = new List<OperationSpan>();

    internal ContentSpans(Document document, DictionaryToken page)
    {
        if (!page.TryGet(NameToken.Contents, out IToken contents))
            return;
        var references = new List<IndirectReferenceToken>();
        if (contents is IndirectReferenceToken single)
        {
            if (document.Resolve(single) is ArrayToken list)
                contents = list;
            else
                references.Add(single);
        }
        if (contents is ArrayToken array)
        {
            foreach (IToken item in array.Data)
                if (item is IndirectReferenceToken reference)
                    references.Add(reference);
        }
        foreach (IndirectReferenceToken reference in references)
        {
            if (document.Resolve(reference) is StreamToken stream)
                Read(document.Decode(stream), (int)reference.Data.ObjectNumber);
        }
    }

    private static bool IsWhite(byte b) => b == 0 || b == 9 || b == 10 || b == 12 || b == 13 || b == 32;

    private static bool IsDelimiter(byte b) => b == '(' || b == ')' || b == '<' || b == '>' || b == '[' || b == ']' || b == '{' || b == '}' || b == '/' || b == '%';

    private void Read(byte[] data, int objectNumber)
    {
        int operandStart = -1, pathStart = -1, inlineStart = -1;
        int i = 0;
        while (i < data.Length)
        {
            byte b = data[i];
            if (IsWhite(b)) { i++; continue; }
            if (b == '%')
            {
                while (i < data.Length && data[i] != 10 && data[i] != 13) i++;
                continue;
            }
            int start = i;
            if (b == '(')
            {
                int depth = 0;
                for (; i < data.Length; i++)
                {
                    if (data[i] == '\\') { i++; continue; }
                    if (data[i] == '(') depth++;
                    else if (data[i] == ')' && --depth == 0) { i++; break; }
                }
            }
            else if (b == '<' && i + 1 < data.Length && data[i + 1] == '<' || b == '>' && i + 1 < data.Length && data[i + 1] == '>')
                i += 2;
            else if (b == '<')
            {
                while (i < data.Length && data[i] != '>') i++;
                i++;
            }
            else if (b == '[' || b == ']' || b == '{' || b == '}')
                i++;
            else if (b == '/')
            {
                i++;
                while (i < data.Length && !IsWhite(data[i]) && !IsDelimiter(data[i])) i++;
            }
            else
            {
                while (i < data.Length && !IsWhite(data[i]) && !IsDelimiter(data[i])) i++;
                if (i == start) i++;
                string word = Encoding.ASCII.GetString(data, start, i - start);
                if (!IsOperator(word))
                {
                    if (operandStart < 0) operandStart = start;
                    continue;
                }
                int from = operandStart < 0 ? start : operandStart;
                operandStart = -1;
                switch (word)
                {
                    case "Tj": case "TJ": case "'": case "\"":
                        Text.Add(new OperationSpan { ObjectNumber = objectNumber, Start = from, End = i });
                        break;
                    case "m": case "l": case "c": case "v": case "y": case "h": case "re":
                        if (pathStart < 0) pathStart = from;
                        break;
                    case "S": case "s": case "f": case "F": case "f*": case "B": case "B*": case "b": case "b*":
                        Paths.Add(new OperationSpan { ObjectNumber = objectNumber, Start = pathStart < 0 ? from : pathStart, End = i });
                        pathStart = -1;
                        break;
                    case "n":
                        pathStart = -1;
                        break;
                    case "Do":
                        Images.Add(new OperationSpan { ObjectNumber = objectNumber, Start = from, End = i });
                        break;
                    case "BI":
                        inlineStart = from;
                        break;
                    case "ID":
                        // the image data runs to an EI that stands alone
                        i++;
                        while (i + 1 < data.Length && !(data[i] == 'E' && data[i + 1] == 'I' && IsWhite(data[i - 1]) && (i + 2 >= data.Length || IsWhite(data[i + 2])))) i++;
                        i = System.Math.Min(data.Length, i + 2);
                        Images.Add(new OperationSpan { ObjectNumber = objectNumber, Start = inlineStart < 0 ? start : inlineStart, End = i });
                        inlineStart = -1;
                        break;
                }
                continue;
            }
            if (operandStart < 0) operandStart = start;
        }
    }

    // numbers and the keywords true, false and null are operands; any other bare word is an operator
    private static bool IsOperator(string word)
    {
        if (word == "true" || word == "false" || word == "null")
            return false;
        foreach (char c in word)
            if (!(char.IsDigit(c) || c == '.' || c == '-' || c == '+'))
                return true;
        return false;
    }
}
