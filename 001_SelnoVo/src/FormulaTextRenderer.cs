/*
 * Turns a spreadsheet formula's token sequence, given either as a parsed ChildList or as raw
 * bytes, into display text. Tokens are in postfix order and are evaluated on a ValueStack:
 * operands push text, and operators, functions and parentheses pop their operands and push the
 * combined text. ReadTokens parses the byte form into a ChildList. While it walks the tokens it
 * advances a second cursor through the data that follows the token area. RenderTokenBytes reads
 * and renders in one pass under the same rules. A non-null TypeResolver switches rendering to the
 * invariant culture and to rewritten sheet names; a null one uses the workbook's culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;

internal partial class FormulaTextRenderer
{
    private static bool isInitialized;
    /// <summary>
    /// Backing delegate for ValueChanged. It is only replaced through the compare-exchange loops in
    /// the accessors, never mutated in place.
    /// </summary>
    private static NotifyHandler changeHandlers;
    private static char[] delimiters;
    private static char[] escapeChars;

    /// <summary>
    /// Add and remove take no lock. Each accessor builds a new combined delegate from a snapshot of
    /// changeHandlers and publishes it with Interlocked.CompareExchange. If another thread swapped
    /// the field in between, CompareExchange returns the newer value, and the loop retries against
    /// that value.
    /// </summary>
    public static event NotifyHandler ValueChanged
    {
        add
        {
            NotifyHandler current = changeHandlers;
            NotifyHandler expected;
            do
            {
                expected = current;
                NotifyHandler updated = (NotifyHandler)Delegate.Combine(expected, value);
                // CompareExchange returns what was in the field before the call. The swap took
                // effect only if that value is the same instance as the snapshot; otherwise the
                // returned value becomes the next snapshot.
                current = Interlocked.CompareExchange(ref changeHandlers, updated, expected);
            }
            while (!ReferenceEquals(current, expected));
        }
        remove
        {
            NotifyHandler current = changeHandlers;
            NotifyHandler expected;
            do
            {
                expected = current;
                // Delegate.Remove returns the list unchanged when the handler is not in it, so
                // removing an unknown handler still ends the loop after one successful exchange.
                NotifyHandler updated = (NotifyHandler)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange(ref changeHandlers, updated, expected);
            }
            while (!ReferenceEquals(current, expected));
        }
    }

    /// <summary>
    /// Linear scan of FunctionTable.Functions using ordinal, case-sensitive string equality. It
    /// returns the first matching index, or -1 when no entry matches.
    /// </summary>
    private static int FindIndexByName(string name)
    {
        for (int i = 0; i < FunctionTable.Functions.Length; i++)
        {
            if (name == FunctionTable.Functions[i].Name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The four Render*From* wrappers all pass a null resolver. Their output therefore uses the
    /// workbook culture and plain sheet names; they differ only in where the worksheet comes from
    /// and in list versus byte input.
    /// </summary>
    public static string RenderFromMethod(ChildList tokens, Cell cell)
    {
        return RenderTokens(tokens, cell.Worksheet, null);
    }

    public static string RenderBytesFromMethod(byte[] data, Cell cell)
    {
        return RenderTokenBytes(data, cell.Worksheet, null);
    }

    public static string RenderFromBody(ChildList tokens, Worksheet sheet)
    {
        return RenderTokens(tokens, sheet, null);
    }

    public static string RenderBytesFromBody(byte[] data, Worksheet sheet)
    {
        return RenderTokenBytes(data, sheet, null);
    }

    /// <summary>
    /// Renders a token list produced by ReadTokens. It relies on ReadTokens having already loaded
    /// area and array data, which is why mem tokens are skipped here and area tokens are simply
    /// cast.
    /// </summary>
    public static string RenderTokens(ChildList tokens, Worksheet sheet, TypeResolver resolver)
    {
        Workbook workbook = sheet.Workbook;
        // Supplying a resolver does more than pick the culture. It also selects the fixed argument
        // separator for variable-argument functions, FormatTypeName for 3D sheet names, and the
        // sheet-name rules for 3D error areas.
        bool invariant = resolver != null;
        CultureInfo culture = invariant ? CultureInfo.InvariantCulture : workbook.Culture;
        // The stack holds plain strings, StringBuilders and raw Record2 tokens (array tokens).
        // Every consumer converts popped items with ToString, so these types can be mixed freely.
        ValueStack stack = new ValueStack();
        // Pending whitespace recorded by attribute tokens. The next function or parenthesis token
        // places it and then resets it to empty, so each recorded value is used at most once.
        string prefix = "";
        string suffix = "";

        for (int n = 0; n < tokens.Count; n++)
        {
            Record2 token = tokens[n];
            switch (token.TokenClass)
            {
                case RecordId.Operand:
                case RecordId.Constant:
                    switch (token.TokenType)
                    {
                        // Mem tokens push nothing. They add no text and are not counted as
                        // operands by the operators that follow them.
                        case RecordType2.MemAreaR:
                        case RecordType2.MemErrR:
                        case RecordType2.MemFuncR:
                        case RecordType2.MemAreaV:
                        case RecordType2.MemErrV:
                        case RecordType2.MemFuncV:
                        case RecordType2.MemAreaA:
                        case RecordType2.MemErrA:
                        case RecordType2.MemFuncA:
                            break;
                        case RecordType2.Extended:
                        {
                            // Extended tokens branch on CellToken.Kind. Any kind not listed here
                            // pushes nothing.
                            CellToken cellToken = (CellToken)token;
                            switch (cellToken.Kind)
                            {
                                case 1:
                                    // Kind 1 renders as the error text that ErrorCodeConverter
                                    // gives for code 29, whatever the token's own row and column
                                    // are.
                                    stack.Push(ErrorCodeConverter.GetErrorText(29));
                                    break;
                                case 2:
                                case 3:
                                case 7:
                                    // These kinds push the current display text of the referenced
                                    // cell in the given sheet, not an address. The output
                                    // therefore reflects cell contents at render time.
                                    string cellText = sheet[cellToken.Row, cellToken.Column].Text;
                                    stack.Push(cellText);
                                    break;
                                case 13:
                                case 15:
                                    // The token is already an AreaToken, built by ReadTokens. Cell
                                    // texts are joined with a looked-up separator that is written
                                    // only between cells: three cells give a, sep, b, sep, c. A
                                    // CellCount of 0 pushes an empty string.
                                    AreaToken area = (AreaToken)token;
                                    StringBuilder areaText = new StringBuilder();
                                    for (ushort k = 0; k < area.CellCount; k++)
                                    {
                                        areaText.Append(sheet[area.GetRow(k), area.GetColumn(k)].Text);
                                        if (k < area.CellCount - 1)
                                        {
                                            areaText.Append(StringDecoder.Lookup("", 60582));
                                        }
                                    }
                                    stack.Push(areaText.ToString());
                                    break;
                            }
                            break;
                        }
                        case RecordType2.NameR:
                        case RecordType2.NameV:
                        case RecordType2.NameA:
                        {
                            // NameIndex is used directly as an index into workbook.Names. The
                            // Internal branch of the NameX case uses index + 1 instead.
                            string name = workbook.Names[((CellRefRecord)token).NameIndex].Name;
                            stack.Push(name);
                            break;
                        }
                        case RecordType2.ArrayR:
                        case RecordType2.ArrayV:
                        case RecordType2.ArrayA:
                            // Array tokens go on the stack unconverted. An operator or function
                            // that pops one calls plain ToString(). One still on the stack at the
                            // end is rendered with ToString(culture) in the final assembly loop.
                            stack.Push(token);
                            break;
                        case RecordType2.NameXR:
                        case RecordType2.NameXV:
                        case RecordType2.NameXA:
                        {
                            ExternSheetRecord2 nameToken = (ExternSheetRecord2)token;
                            StringBuilder text = new StringBuilder();
                            // The token's SheetIndex does not index the external references
                            // directly. It is first mapped through workbook.ExternSheets to a
                            // reference index.
                            ExternalReference reference = workbook.ExternalReferences[workbook.ExternSheets.GetReferenceIndex(nameToken.SheetIndex)];
                            // Add-in references render as the bare defined-name text. If GetName
                            // does not return a FontRecord, an empty builder is pushed.
                            if (reference.Kind == ExternalKind.AddIn)
                            {
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    text.Append(record.Name);
                                }
                            }
                            else if (reference.Kind == ExternalKind.External)
                            {
                                // External references start with the file name followed by a
                                // looked-up string. A sheet qualifier and the name are added only
                                // when GetName yields a FontRecord.
                                text.Append(reference.FileName);
                                text.Append(StringDecoder.Lookup("", 58671));
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    int sheetIndex = record.SheetIndex;
                                    // A SheetIndex of 0 means no sheet is added; otherwise the
                                    // sheet at SheetIndex - 1 is used.
                                    if (sheetIndex > 0)
                                    {
                                        text.Insert(0, StringDecoder.Lookup("", 61892));
                                        // Inserting at Length - 1 places text just before the
                                        // final character already in the builder. With F the file
                                        // name and S the separator ending in c, the three inserts
                                        // give: first string, F, S without c, second string, sheet
                                        // name, c.
                                        text.Insert(text.Length - 1, StringDecoder.Lookup("", 62356));
                                        text.Insert(text.Length - 1, reference.GetSheetName(sheetIndex - 1));
                                    }
                                    text.Append(record.Name);
                                }
                            }
                            else if (reference.Kind == ExternalKind.Internal)
                            {
                                // Internal references resolve through workbook.Names at SheetIndex
                                // + 1. The guard keeps that index below Count; when it fails,
                                // nothing is appended and an empty builder is pushed.
                                int index = nameToken.SheetIndex;
                                if (index < workbook.Names.Count - 1)
                                {
                                    text.Append(workbook.Names[index + 1].Name);
                                }
                            }
                            else
                            {
                                // This branch covers DdeOle and any other reference kind. Only
                                // DdeOle gets the path prefix, but every kind here gets the name
                                // between two copies of the same looked-up string.
                                if (reference.Kind == ExternalKind.DdeOle)
                                {
                                    text.Append(reference.Path);
                                    if (text.ToString().LastIndexOf('\\') >= 0)
                                    {
                                        text.Replace(StringDecoder.Lookup("", 57370), StringDecoder.Lookup("", 61292));
                                        text.Append(StringDecoder.Lookup("", 62593));
                                    }
                                    else
                                    {
                                        text.Replace('\u0003', '|');
                                        text.Append(StringDecoder.Lookup("", 58671));
                                    }
                                }
                                text.Append(StringDecoder.Lookup("", 61853));
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    text.Append(record.Name);
                                }
                                text.Append(StringDecoder.Lookup("", 61853));
                            }
                            // The StringBuilder itself is pushed; later consumers call ToString on
                            // it.
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.Ref3dR:
                        case RecordType2.Ref3dV:
                        case RecordType2.Ref3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            string sheetName = workbook.GetSheetName(((Ref3DRecord)token).SheetIndex);
                            // When the sheet name equals this looked-up value, only the sheet name
                            // is pushed, in both culture modes. The reference part and the
                            // FormatTypeName rewrite are skipped.
                            if (sheetName == StringDecoder.Lookup("", 57786))
                            {
                                stack.Push(sheetName);
                                break;
                            }
                            // In invariant mode the sheet name goes through FormatTypeName, which
                            // can replace a bracketed workbook name with a resolver index.
                            // Otherwise the name is used as returned by the workbook.
                            if (invariant)
                            {
                                text.Append(FormatTypeName(sheetName, resolver));
                            }
                            else
                            {
                                text.Append(sheetName);
                            }
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.Area3dR:
                        case RecordType2.Area3dV:
                        case RecordType2.Area3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            string sheetName = workbook.GetSheetName(((AreaRef3DRecord)token).SheetIndex);
                            if (invariant)
                            {
                                text.Append(FormatTypeName(sheetName, resolver));
                            }
                            else
                            {
                                text.Append(sheetName);
                            }
                            // Unlike the Ref3d case, the special sheet name is checked after the
                            // name has been appended. The reference is dropped only in invariant
                            // mode; in culture mode both parts are written.
                            if (!(sheetName == StringDecoder.Lookup("", 57786) && invariant))
                            {
                                text.Append(token.ToString());
                            }
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.RefErr3dR:
                        case RecordType2.RefErr3dV:
                        case RecordType2.RefErr3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            // Error 3D references keep the raw sheet name prefix in both modes,
                            // without FormatTypeName.
                            text.Append(workbook.GetSheetName(((QualifiedRefToken)token).SheetIndex));
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.AreaErr3dR:
                        case RecordType2.AreaErr3dV:
                        case RecordType2.AreaErr3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            // Error 3D areas get the sheet name only in culture mode. In invariant
                            // mode just the token's own text is pushed.
                            if (!invariant)
                            {
                                text.Append(workbook.GetSheetName(((ReferenceToken)token).SheetIndex));
                            }
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        // Literals use ToString() without a culture, so their text does not vary
                        // with workbook culture. The default branch below formats with the chosen
                        // culture.
                        case RecordType2.Literal:
                            stack.Push(token.ToString());
                            break;
                        default:
                            stack.Push(token.ToString(culture));
                            break;
                    }
                    break;

                // Binary operators pop three items: the operator itself, pushed just above, then
                // the right operand, then the left. With A and B on the stack and '+': pop '+'
                // gives "+", pop B gives "+B", and inserting A at the front gives "A+B".
                case RecordId.BinaryOperator:
                {
                    StringBuilder text = new StringBuilder();
                    stack.Push(token);
                    text.Append(stack.Pop().ToString());
                    text.Append(stack.Pop().ToString());
                    text.Insert(0, stack.Pop().ToString());
                    stack.Push(text);
                    break;
                }

                case RecordId.UnaryOperator:
                {
                    StringBuilder text = new StringBuilder();
                    // For a UnaryToken, a looked-up string is pushed and popped back, and the
                    // operand is inserted in front of it, so the result is the operand followed by
                    // that string.
                    if (token is UnaryToken)
                    {
                        stack.Push(StringDecoder.Lookup("", 60793));
                        text.Append(stack.Pop().ToString());
                        text.Insert(0, stack.Pop().ToString());
                    }
                    else
                    {
                        // Other unary operators are written before their operand. If the stack is
                        // empty, only the operator text is pushed.
                        text.Append(token.ToString());
                        if (stack.Count > 0)
                        {
                            text.Append(stack.Pop().ToString());
                        }
                    }
                    stack.Push(text);
                    break;
                }

                case RecordId.Function:
                    switch (token.TokenType)
                    {
                        case RecordType2.FuncR:
                        case RecordType2.FuncV:
                        case RecordType2.FuncA:
                        {
                            StringBuilder text = new StringBuilder();
                            // Fixed-argument functions take their arity from FunctionTable, not
                            // from the token.
                            int functionIndex = ((FunctionToken)token).FunctionIndex;
                            int argumentCount = FunctionTable.Functions[functionIndex].ArgumentCount;
                            // Arguments are popped last-first and each is inserted at the front,
                            // so they end up in source order. Separators go between arguments
                            // only. With 2 arguments and X, Y on the stack: pop Y gives "Y", the
                            // separator is inserted, then X gives "X sep Y". With 0 arguments only
                            // the name and the surrounding strings remain.
                            for (int k = 0; k < argumentCount; k++)
                            {
                                text.Insert(0, stack.Pop().ToString());
                                if (k < argumentCount - 1)
                                {
                                    text.Insert(0, StringDecoder.Lookup("", 62586));
                                }
                            }
                            // The finished text is name, then any pending prefix whitespace, then
                            // the looked-up opening string, then the arguments, then any suffix
                            // whitespace, then the closing string. The prefix is inserted before
                            // the name so that it ends up between name and opening string.
                            text.Insert(0, StringDecoder.Lookup("", 57995));
                            if (prefix != "")
                            {
                                text.Insert(0, prefix);
                                prefix = "";
                            }
                            text.Insert(0, FunctionTable.Functions[functionIndex].Name);
                            if (suffix != "")
                            {
                                text.Append(suffix);
                                suffix = "";
                            }
                            text.Append(StringDecoder.Lookup("", 57485));
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.FuncVarR:
                        case RecordType2.FuncVarV:
                        case RecordType2.FuncVarA:
                        {
                            StringBuilder text = new StringBuilder();
                            VariableArgsFunctionToken function = (VariableArgsFunctionToken)token;
                            int argumentCount = function.ArgumentCount;
                            // When FunctionIndex is 255, the function's name is itself one of the
                            // counted arguments. It sits on the stack below the real arguments, so
                            // one fewer argument is popped here and the name is popped afterwards.
                            // Example: ArgumentCount 3 pops two arguments, then the name.
                            argumentCount -= function.FunctionIndex == 255 ? 1 : 0;
                            for (int k = 0; k < argumentCount; k++)
                            {
                                text.Insert(0, stack.Pop().ToString());
                                if (k < argumentCount - 1)
                                {
                                    // Variable-argument functions use the fixed looked-up
                                    // separator in invariant mode and the workbook culture's
                                    // ListSeparator otherwise. Fixed-argument functions above
                                    // always use the looked-up separator.
                                    if (invariant)
                                    {
                                        text.Insert(0, StringDecoder.Lookup("", 62586));
                                    }
                                    else
                                    {
                                        text.Insert(0, workbook.Culture.TextInfo.ListSeparator);
                                    }
                                }
                            }
                            text.Insert(0, StringDecoder.Lookup("", 57995));
                            if (prefix != "")
                            {
                                text.Insert(0, prefix);
                                prefix = "";
                            }
                            // This pop must follow the argument pops, because the name entry lies
                            // beneath the arguments on the stack.
                            if (function.FunctionIndex == 255)
                            {
                                text.Insert(0, stack.Pop().ToString());
                            }
                            else
                            {
                                text.Insert(0, FunctionTable.Functions[function.FunctionIndex].Name);
                            }
                            if (suffix != "")
                            {
                                text.Append(suffix);
                                suffix = "";
                            }
                            text.Append(StringDecoder.Lookup("", 57485));
                            stack.Push(text);
                            break;
                        }
                    }
                    break;

                case RecordId.Control:
                    // A parenthesis token wraps the top stack item. Pending prefix whitespace goes
                    // before the opening string and pending suffix whitespace goes before the
                    // closing one; both are then cleared.
                    if (token.TokenType == RecordType2.Paren)
                    {
                        StringBuilder text = new StringBuilder();
                        if (prefix != "")
                        {
                            text.Append(prefix);
                            prefix = "";
                        }
                        text.Append(StringDecoder.Lookup("", 57995));
                        text.Append(stack.Pop().ToString());
                        if (suffix != "")
                        {
                            text.Append(suffix);
                            suffix = "";
                        }
                        text.Append(StringDecoder.Lookup("", 57485));
                        stack.Push(text);
                    }
                    else if (token.TokenType == RecordType2.Attr)
                    {
                        ControlToken control = (ControlToken)token;
                        byte options = control.Options;
                        // Attribute tokens with options 16 wrap the top item in a looked-up
                        // leading string and the same closing string used by parentheses. Options
                        // other than 16, 64 and 65 have no effect.
                        if (options == 16)
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(StringDecoder.Lookup("", 59026));
                            text.Append(stack.Pop().ToString());
                            text.Append(StringDecoder.Lookup("", 57485));
                            stack.Push(text);
                        }
                        else if (options == 64 || options == 65)
                        {
                            byte count = control.GetByte(3);
                            char spaceChar = control.GetByte(2) % 2 == 0 ? ' ' : '\u0008';
                            StringBuilder spaces = new StringBuilder();
                            for (int k = 0; k < count; k++)
                            {
                                spaces.Append(spaceChar);
                            }
                            // Selector values 0 to 1 go to the stack's LeadingSpace, 2 to 3 become
                            // the pending prefix, and 4 to 5 the pending suffix. Any other value
                            // builds the string but discards it.
                            switch (control.GetByte(2))
                            {
                                case 0:
                                case 1:
                                    stack.LeadingSpace = spaces.ToString();
                                    break;
                                case 2:
                                case 3:
                                    prefix = spaces.ToString();
                                    break;
                                case 4:
                                case 5:
                                    suffix = spaces.ToString();
                                    break;
                            }
                        }
                    }
                    break;
            }
        }

        // If no token pushed anything, the method returns a fixed looked-up string instead of an
        // empty result.
        if (stack.Count <= 0)
        {
            return StringDecoder.Lookup("", 61553);
        }
        StringBuilder result = new StringBuilder();
        // Every remaining item is popped and prepended, so items left unconsumed are concatenated
        // in the order they were pushed. Raw tokens here are formatted with the chosen culture.
        while (stack.Count > 0)
        {
            object item = stack.Pop();
            Record2 record = item as Record2;
            if (record != null)
            {
                result.Insert(0, record.ToString(culture));
            }
            else
            {
                result.Insert(0, item.ToString());
            }
        }
        // Each non-empty result starts with the same looked-up prefix string.
        return StringDecoder.Lookup("", 62812) + result.ToString();
    }

    /// <summary>
    /// Parses the byte form into a token list for RenderTokens. Area, array and mem tokens take
    /// their extra data from the block after the token area, in the order they appear. Tokens of
    /// unlisted types or kinds are read and skipped but not added.
    /// </summary>
    public static ChildList ReadTokens(byte[] data, Workbook workbook, TypeResolver resolver)
    {
        // Layout: a two-byte length read with BitConverter, the token bytes from offset 2 up to 2
        // + length, then the extra data. Example: a length of 10 puts the tokens in bytes 2 to 11,
        // and dataOffset starts at 12.
        ushort position = 2;
        // The sum is cast to ushort. A length above 65533 wraps to an end at or below the start,
        // and then no tokens are read.
        ushort end = (ushort)(BitConverter.ToUInt16(data, 0) + position);
        // dataOffset is a second cursor. It advances independently of position by each consumer's
        // Size or DataLength, so the extra data must be consumed in token order.
        ushort dataOffset = end;
        ChildList tokens = new ChildList();

        while (position < end)
        {
            // Record2.Read decodes one token at position. Its Size moves position forward,
            // including for tokens that are not kept.
            Record2 token = Record2.Read(data, position);
            switch (token.TokenClass)
            {
                case RecordId.Operand:
                case RecordId.Constant:
                    switch (token.TokenType)
                    {
                        // MemFunc tokens are dropped without touching dataOffset.
                        case RecordType2.MemFuncR:
                        case RecordType2.MemFuncV:
                        case RecordType2.MemFuncA:
                            break;
                        case RecordType2.Extended:
                        {
                            CellToken cellToken = (CellToken)token;
                            // Kinds 13 and 15 construct an AreaToken from the extra data at
                            // dataOffset and advance past it. Kinds 1, 2, 3 and 7 are kept as they
                            // are.
                            switch (cellToken.Kind)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 7:
                                    tokens.Add(cellToken);
                                    break;
                                case 13:
                                case 15:
                                    AreaToken area = new AreaToken(data, dataOffset);
                                    dataOffset += area.Size;
                                    tokens.Add(area);
                                    break;
                            }
                            break;
                        }
                        case RecordType2.NameR:
                        case RecordType2.NameV:
                        case RecordType2.NameA:
                            tokens.Add((CellRefRecord)token);
                            break;
                        case RecordType2.ArrayR:
                        case RecordType2.ArrayV:
                        case RecordType2.ArrayA:
                        {
                            NumberToken array = (NumberToken)token;
                            // The array's values are loaded from dataOffset using the workbook
                            // culture, not the invariant one, regardless of how the list is later
                            // rendered.
                            array.LoadData(dataOffset, workbook.Culture);
                            dataOffset += array.DataLength;
                            tokens.Add(array);
                            break;
                        }
                        case RecordType2.MemAreaR:
                        case RecordType2.MemAreaV:
                        case RecordType2.MemAreaA:
                        {
                            OffsetTextToken memArea = (OffsetTextToken)token;
                            // Mem tokens are kept with their data offset recorded. Skipping their
                            // DataLength keeps the following area and array tokens aligned with
                            // their own data.
                            memArea.DataOffset = dataOffset;
                            dataOffset += memArea.DataLength;
                            tokens.Add(memArea);
                            break;
                        }
                        case RecordType2.MemErrR:
                        case RecordType2.MemErrV:
                        case RecordType2.MemErrA:
                        {
                            OffsetBinaryToken memErr = (OffsetBinaryToken)token;
                            memErr.DataOffset = dataOffset;
                            dataOffset += memErr.DataLength;
                            tokens.Add(memErr);
                            break;
                        }
                        case RecordType2.NameXR:
                        case RecordType2.NameXV:
                        case RecordType2.NameXA:
                            tokens.Add((ExternSheetRecord2)token);
                            break;
                        case RecordType2.Ref3dR:
                        case RecordType2.Ref3dV:
                        case RecordType2.Ref3dA:
                            tokens.Add((Ref3DRecord)token);
                            break;
                        case RecordType2.Area3dR:
                        case RecordType2.Area3dV:
                        case RecordType2.Area3dA:
                            tokens.Add((AreaRef3DRecord)token);
                            break;
                        case RecordType2.RefErr3dR:
                        case RecordType2.RefErr3dV:
                        case RecordType2.RefErr3dA:
                            tokens.Add((QualifiedRefToken)token);
                            break;
                        case RecordType2.AreaErr3dR:
                        case RecordType2.AreaErr3dV:
                        case RecordType2.AreaErr3dA:
                            tokens.Add((ReferenceToken)token);
                            break;
                        // The casts in this switch and those below throw InvalidCastException if
                        // Record2.Read returns a different class for that token type. The default
                        // branch adds the token unchanged.
                        default:
                            tokens.Add(token);
                            break;
                    }
                    break;
                case RecordId.BinaryOperator:
                    tokens.Add(token);
                    break;
                case RecordId.UnaryOperator:
                    tokens.Add(token);
                    break;
                // Function tokens other than the six listed types are dropped.
                case RecordId.Function:
                    switch (token.TokenType)
                    {
                        case RecordType2.FuncR:
                        case RecordType2.FuncV:
                        case RecordType2.FuncA:
                            tokens.Add((FunctionToken)token);
                            break;
                        case RecordType2.FuncVarR:
                        case RecordType2.FuncVarV:
                        case RecordType2.FuncVarA:
                            tokens.Add((VariableArgsFunctionToken)token);
                            break;
                    }
                    break;
                // Exp, Paren and Attr control tokens are kept; other control types are dropped.
                // RenderTokens ignores Exp tokens.
                case RecordId.Control:
                    switch (token.TokenType)
                    {
                        case RecordType2.Exp:
                            tokens.Add((PrefixToken)token);
                            break;
                        case RecordType2.Paren:
                            tokens.Add(token);
                            break;
                        case RecordType2.Attr:
                            tokens.Add((ControlToken)token);
                            break;
                    }
                    break;
            }
            // position is a ushort, so the sum wraps if a token's Size carries it past 65535.
            position += token.Size;
        }
        return tokens;
    }

    /// <summary>
    /// Single-pass combination of ReadTokens and RenderTokens: tokens are decoded from bytes and
    /// rendered immediately. It differs in a few places. There is no separate Literal case, the
    /// Ref3d case has no special-sheet check, unary operators always pop an operand, and only the
    /// top stack item is returned.
    /// </summary>
    public static string RenderTokenBytes(byte[] data, Worksheet sheet, TypeResolver resolver)
    {
        Workbook workbook = sheet.Workbook;
        bool invariant = resolver != null;
        CultureInfo culture = invariant ? CultureInfo.InvariantCulture : workbook.Culture;
        ValueStack stack = new ValueStack();
        ushort position = 2;
        ushort end = (ushort)(BitConverter.ToUInt16(data, 0) + position);
        // Same layout as ReadTokens: tokens follow the two-byte length, and extra data is read
        // from dataOffset onward in token order.
        ushort dataOffset = end;
        string prefix = "";
        string suffix = "";

        while (position < end)
        {
            Record2 token = Record2.Read(data, position);
            switch (token.TokenClass)
            {
                case RecordId.Operand:
                case RecordId.Constant:
                    switch (token.TokenType)
                    {
                        // As in RenderTokens, mem tokens produce no text. Here the MemArea and
                        // MemErr variants must still advance dataOffset, or later area and array
                        // tokens would read the wrong bytes.
                        case RecordType2.MemFuncR:
                        case RecordType2.MemFuncV:
                        case RecordType2.MemFuncA:
                            break;
                        case RecordType2.Extended:
                        {
                            CellToken cellToken = (CellToken)token;
                            switch (cellToken.Kind)
                            {
                                case 1:
                                    stack.Push(ErrorCodeConverter.GetErrorText(29));
                                    break;
                                case 2:
                                case 3:
                                case 7:
                                    string cellText = sheet[cellToken.Row, cellToken.Column].Text;
                                    stack.Push(cellText);
                                    break;
                                case 13:
                                case 15:
                                    // The area is built from the extra data here, unlike the list
                                    // version, and dataOffset moves past it before the cell texts
                                    // are joined.
                                    AreaToken area = new AreaToken(data, dataOffset);
                                    dataOffset += area.Size;
                                    StringBuilder areaText = new StringBuilder();
                                    for (ushort k = 0; k < area.CellCount; k++)
                                    {
                                        areaText.Append(sheet[area.GetRow(k), area.GetColumn(k)].Text);
                                        if (k < area.CellCount - 1)
                                        {
                                            areaText.Append(StringDecoder.Lookup("", 60265));
                                        }
                                    }
                                    stack.Push(areaText.ToString());
                                    break;
                            }
                            break;
                        }
                        case RecordType2.NameR:
                        case RecordType2.NameV:
                        case RecordType2.NameA:
                        {
                            string name = workbook.Names[((CellRefRecord)token).NameIndex].Name;
                            stack.Push(name);
                            break;
                        }
                        case RecordType2.ArrayR:
                        case RecordType2.ArrayV:
                        case RecordType2.ArrayA:
                        {
                            // The array data is loaded before the raw token is pushed. Consumers
                            // call ToString() on it, and the final return also uses plain
                            // ToString(), not the culture overload.
                            NumberToken array = (NumberToken)token;
                            array.LoadData(dataOffset, workbook.Culture);
                            dataOffset += array.DataLength;
                            stack.Push(token);
                            break;
                        }
                        case RecordType2.MemAreaR:
                        case RecordType2.MemAreaV:
                        case RecordType2.MemAreaA:
                        {
                            // These only reserve their data span; nothing is pushed.
                            OffsetTextToken memArea = (OffsetTextToken)token;
                            memArea.DataOffset = dataOffset;
                            dataOffset += memArea.DataLength;
                            break;
                        }
                        case RecordType2.MemErrR:
                        case RecordType2.MemErrV:
                        case RecordType2.MemErrA:
                        {
                            OffsetBinaryToken memErr = (OffsetBinaryToken)token;
                            memErr.DataOffset = dataOffset;
                            dataOffset += memErr.DataLength;
                            break;
                        }
                        // Same construction as in RenderTokens: the external reference kind
                        // decides between name only, file plus optional sheet, an indexed internal
                        // name, or a quoted name with an optional DdeOle path.
                        case RecordType2.NameXR:
                        case RecordType2.NameXV:
                        case RecordType2.NameXA:
                        {
                            ExternSheetRecord2 nameToken = (ExternSheetRecord2)token;
                            StringBuilder text = new StringBuilder();
                            ExternalReference reference = workbook.ExternalReferences[workbook.ExternSheets.GetReferenceIndex(nameToken.SheetIndex)];
                            if (reference.Kind == ExternalKind.AddIn)
                            {
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    text.Append(record.Name);
                                }
                            }
                            else if (reference.Kind == ExternalKind.External)
                            {
                                text.Append(reference.FileName);
                                text.Append(StringDecoder.Lookup("", 61859));
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    int sheetIndex = record.SheetIndex;
                                    if (sheetIndex > 0)
                                    {
                                        text.Insert(0, StringDecoder.Lookup("", 59703));
                                        text.Insert(text.Length - 1, StringDecoder.Lookup("", 59000));
                                        text.Insert(text.Length - 1, reference.GetSheetName(sheetIndex - 1));
                                    }
                                    text.Append(record.Name);
                                }
                            }
                            else if (reference.Kind == ExternalKind.Internal)
                            {
                                int index = nameToken.SheetIndex;
                                if (index < workbook.Names.Count - 1)
                                {
                                    text.Append(workbook.Names[index + 1].Name);
                                }
                            }
                            else
                            {
                                if (reference.Kind == ExternalKind.DdeOle)
                                {
                                    text.Append(reference.Path);
                                    if (text.ToString().LastIndexOf('\\') >= 0)
                                    {
                                        text.Replace(StringDecoder.Lookup("", 58328), StringDecoder.Lookup("", 60300));
                                        text.Append(StringDecoder.Lookup("", 62960));
                                    }
                                    else
                                    {
                                        text.Replace('\u0003', '|');
                                        text.Append(StringDecoder.Lookup("", 61859));
                                    }
                                }
                                text.Append(StringDecoder.Lookup("", 58871));
                                FontRecord record = reference.GetName(nameToken.NameIndex) as FontRecord;
                                if (record != null)
                                {
                                    text.Append(record.Name);
                                }
                                text.Append(StringDecoder.Lookup("", 58871));
                            }
                            stack.Push(text);
                            break;
                        }
                        // Unlike RenderTokens, there is no check for a special sheet name here;
                        // the reference text is always appended.
                        case RecordType2.Ref3dR:
                        case RecordType2.Ref3dV:
                        case RecordType2.Ref3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            string sheetName = workbook.GetSheetName(((Ref3DRecord)token).SheetIndex);
                            if (invariant)
                            {
                                text.Append(FormatTypeName(sheetName, resolver));
                            }
                            else
                            {
                                text.Append(sheetName);
                            }
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.Area3dR:
                        case RecordType2.Area3dV:
                        case RecordType2.Area3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            string sheetName = workbook.GetSheetName(((AreaRef3DRecord)token).SheetIndex);
                            if (invariant)
                            {
                                text.Append(FormatTypeName(sheetName, resolver));
                            }
                            else
                            {
                                text.Append(sheetName);
                            }
                            // Same rule as in RenderTokens: the special sheet name suppresses the
                            // reference only in invariant mode.
                            if (!(sheetName == StringDecoder.Lookup("", 60045) && invariant))
                            {
                                text.Append(token.ToString());
                            }
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.RefErr3dR:
                        case RecordType2.RefErr3dV:
                        case RecordType2.RefErr3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(workbook.GetSheetName(((QualifiedRefToken)token).SheetIndex));
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.AreaErr3dR:
                        case RecordType2.AreaErr3dV:
                        case RecordType2.AreaErr3dA:
                        {
                            StringBuilder text = new StringBuilder();
                            if (!invariant)
                            {
                                text.Append(workbook.GetSheetName(((ReferenceToken)token).SheetIndex));
                            }
                            text.Append(token.ToString());
                            stack.Push(text);
                            break;
                        }
                        // There is no Literal case in this method, so literal tokens are also
                        // formatted with the chosen culture.
                        default:
                            stack.Push(token.ToString(culture));
                            break;
                    }
                    break;

                case RecordId.BinaryOperator:
                {
                    StringBuilder text = new StringBuilder();
                    stack.Push(token);
                    text.Append(stack.Pop().ToString());
                    text.Append(stack.Pop().ToString());
                    text.Insert(0, stack.Pop().ToString());
                    stack.Push(text);
                    break;
                }

                case RecordId.UnaryOperator:
                {
                    StringBuilder text = new StringBuilder();
                    if (token is UnaryToken)
                    {
                        stack.Push(StringDecoder.Lookup("", 63355));
                        text.Append(stack.Pop().ToString());
                        text.Insert(0, stack.Pop().ToString());
                    }
                    else
                    {
                        // Pops without checking Count, unlike the list version, which pushes only
                        // the operator text when the stack is empty.
                        text.Append(token.ToString() + stack.Pop().ToString());
                    }
                    stack.Push(text);
                    break;
                }

                case RecordId.Function:
                    switch (token.TokenType)
                    {
                        case RecordType2.FuncR:
                        case RecordType2.FuncV:
                        case RecordType2.FuncA:
                        {
                            StringBuilder text = new StringBuilder();
                            int functionIndex = ((FunctionToken)token).FunctionIndex;
                            int argumentCount = FunctionTable.Functions[functionIndex].ArgumentCount;
                            for (int k = 0; k < argumentCount; k++)
                            {
                                text.Insert(0, stack.Pop().ToString());
                                if (k < argumentCount - 1)
                                {
                                    text.Insert(0, StringDecoder.Lookup("", 59674));
                                }
                            }
                            text.Insert(0, StringDecoder.Lookup("", 61096));
                            if (prefix != "")
                            {
                                text.Insert(0, prefix);
                                prefix = "";
                            }
                            text.Insert(0, FunctionTable.Functions[functionIndex].Name);
                            if (suffix != "")
                            {
                                text.Append(suffix);
                                suffix = "";
                            }
                            text.Append(StringDecoder.Lookup("", 57794));
                            stack.Push(text);
                            break;
                        }
                        case RecordType2.FuncVarR:
                        case RecordType2.FuncVarV:
                        case RecordType2.FuncVarA:
                        {
                            StringBuilder text = new StringBuilder();
                            VariableArgsFunctionToken function = (VariableArgsFunctionToken)token;
                            int argumentCount = function.ArgumentCount;
                            argumentCount -= function.FunctionIndex == 255 ? 1 : 0;
                            // Same argument logic as in RenderTokens: FunctionIndex 255 takes its
                            // name from the stack after the arguments, and the separator follows
                            // the culture mode.
                            for (int k = 0; k < argumentCount; k++)
                            {
                                text.Insert(0, stack.Pop().ToString());
                                if (k < argumentCount - 1)
                                {
                                    if (invariant)
                                    {
                                        text.Insert(0, StringDecoder.Lookup("", 59674));
                                    }
                                    else
                                    {
                                        text.Insert(0, workbook.Culture.TextInfo.ListSeparator);
                                    }
                                }
                            }
                            text.Insert(0, StringDecoder.Lookup("", 61096));
                            if (prefix != "")
                            {
                                text.Insert(0, prefix);
                                prefix = "";
                            }
                            if (function.FunctionIndex == 255)
                            {
                                text.Insert(0, stack.Pop().ToString());
                            }
                            else
                            {
                                text.Insert(0, FunctionTable.Functions[function.FunctionIndex].Name);
                            }
                            if (suffix != "")
                            {
                                text.Append(suffix);
                                suffix = "";
                            }
                            text.Append(StringDecoder.Lookup("", 57794));
                            stack.Push(text);
                            break;
                        }
                    }
                    break;

                case RecordId.Control:
                    if (token.TokenType == RecordType2.Paren)
                    {
                        StringBuilder text = new StringBuilder();
                        if (prefix != "")
                        {
                            text.Append(prefix);
                            prefix = "";
                        }
                        text.Append(StringDecoder.Lookup("", 61096));
                        text.Append(stack.Pop().ToString());
                        if (suffix != "")
                        {
                            text.Append(suffix);
                            suffix = "";
                        }
                        text.Append(StringDecoder.Lookup("", 57794));
                        stack.Push(text);
                    }
                    else if (token.TokenType == RecordType2.Attr)
                    {
                        ControlToken control = (ControlToken)token;
                        byte options = control.Options;
                        if (options == 16)
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(StringDecoder.Lookup("", 57670));
                            text.Append(stack.Pop().ToString());
                            text.Append(StringDecoder.Lookup("", 57794));
                            stack.Push(text);
                        }
                        else if (options == 64 || options == 65)
                        {
                            byte count = control.GetByte(3);
                            char spaceChar = control.GetByte(2) % 2 == 0 ? ' ' : '\u0008';
                            StringBuilder spaces = new StringBuilder();
                            for (int k = 0; k < count; k++)
                            {
                                spaces.Append(spaceChar);
                            }
                            switch (control.GetByte(2))
                            {
                                case 0:
                                case 1:
                                    stack.LeadingSpace = spaces.ToString();
                                    break;
                                case 2:
                                case 3:
                                    prefix = spaces.ToString();
                                    break;
                                case 4:
                                case 5:
                                    suffix = spaces.ToString();
                                    break;
                            }
                        }
                    }
                    break;
            }
            position += token.Size;
        }

        // Only the top stack item is returned, after the looked-up prefix. Anything below it is
        // discarded, whereas RenderTokens joins every remaining item. An empty stack yields a
        // fixed looked-up string.
        if (stack.Count > 0)
        {
            return StringDecoder.Lookup("", 63514) + stack.Pop().ToString();
        }
        return StringDecoder.Lookup("", 58193);
    }

    /// <summary>
    /// Rewrites a sheet name for invariant output. If the name holds a bracketed workbook part,
    /// that part is replaced with the resolver's 1-based workbook number when the resolver finds
    /// it.
    /// </summary>
    private static string FormatTypeName(string name, TypeResolver resolver)
    {
        StringBuilder result = new StringBuilder();
        // An empty name returns an empty string before any lookup, so the resolver is never
        // consulted for it.
        if (name.Length <= 0)
        {
            return string.Empty;
        }
        // Every occurrence of this looked-up string is stripped first. The same string is added
        // back in front at the end if the name needs wrapping.
        string text = name.Replace(StringDecoder.Lookup("", 57805), "");
        // The last ']' splits the name: the text after it is kept as the sheet part, and the text
        // before it, with another looked-up string removed, is the workbook key.
        int bracketIndex = text.LastIndexOf(']');
        if (bracketIndex > -1)
        {
            result.Append(text.Substring(bracketIndex + 1));
            text = text.Substring(0, bracketIndex).Replace(StringDecoder.Lookup("", 59481), "");
            // FindWorkbookIndex returns a 0-based index, or a negative value when not found. A
            // found index is written 1-based: index 0 becomes "1" between the two looked-up
            // strings.
            int index = resolver.FindWorkbookIndex(text);
            if (index > -1)
            {
                index++;
                result.Insert(0, StringDecoder.Lookup("", 59481) + index.ToString() + StringDecoder.Lookup("", 59041));
            }
            else
            {
                // If the workbook is not found, the stripped key text is put back in front of the
                // sheet part without the strings removed above.
                result.Insert(0, text);
            }
        }
        else
        {
            result.Append(text);
        }
        string formatted = result.ToString();
        // A name with a space after its first character that ends in '!' loses that '!'. It is
        // then wrapped between the looked-up string removed at the start and another looked-up
        // closing string. A leading space alone does not trigger this.
        if (formatted.IndexOf(' ') > 0 && formatted[formatted.Length - 1] == '!')
        {
            formatted = StringDecoder.Lookup("", 57805) + formatted.Substring(0, formatted.Length - 1) + StringDecoder.Lookup("", 60555);
        }
        return formatted;
    }
}
