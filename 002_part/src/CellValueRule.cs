/*
 * Checks a rule with a kind, an operator and up to two formulas against every cell of a
 * rectangular range, and carries display flags and text that take part in equality. IsSatisfied
 * picks an AllCells helper by rule kind, and each helper walks range row by row and column by
 * column through the cell table in cells. SetFormula1 and SetFormula2 encode with the current
 * encoder, so Encoder should be set before them. IsSatisfied and any Formula getter that finds
 * encoded bytes read cells, and IsSatisfied also reads range, so both are set first.
 */
using System;
using System.Collections;
using System.Text;

internal partial class CellValueRule
{
    bool hidden;
    bool bold;
    bool italic;
    bool striked;
    string name;
    string label;
    string formula1;
    string formula2;
    /// <summary>
    /// Encoded forms of the formulas. They are null until a Set call succeeds, or after encoding
    /// throws, and the Formula getters prefer them over the stored text.
    /// </summary>
    byte[] formula1Bytes;
    byte[] formula2Bytes;
    string comment;
    string tooltip;
    fbj ruleKind;
    fbi scope = fbi.SortAscending;
    fbk valueOperator = fbk.Between;
    fbm style;
    evw format;
    ChannelSet encoder;
    CellRange range;
    egm cells;

    /// <summary>
    /// Kind, scope and operator are fixed here; no setter is shown for them later.
    /// </summary>
    internal CellValueRule(fbj type, fbi sortOrder, fbk criteriaUnion)
    {
        ruleKind = type;
        scope = sortOrder;
        valueOperator = criteriaUnion;
    }

    public override int GetHashCode()
    {
        // Any of these six fields that is null hashes as 0. Formula byte arrays
        // hash by reference, so two rules with equal bytes in separate arrays get different
        // hashes.
        int b3 = (name == null ? 0 : name.GetHashCode()) ^ (label == null ? 0 : label.GetHashCode()) ^ (comment == null ? 0 : comment.GetHashCode()) ^ (tooltip == null ? 0 : tooltip.GetHashCode()) ^ (formula1Bytes == null ? 0 : formula1Bytes.GetHashCode()) ^ (formula2Bytes == null ? 0 : formula2Bytes.GetHashCode());
        int bits = ((hidden ? 1 : 0) | (bold ? 2 : 0) | (italic ? 4 : 0) | (striked ? 8 : 0));
        // Style, operator, scope and kind are packed at bit offsets 16, 12, 8 and 4 above the four
        // flag bits. For style 1, operator 2, scope 3, kind 4 and only bold set: 65536 + 8192 +
        // 768 + 64 + 2 = 74562.
        return ((b3 * 37 + (((int)style << 16) + ((int)valueOperator << 12) + ((int)scope << 8) + ((int)ruleKind << 4) + bits)) * 37 + (format == null ? 0 : format.GetHashCode()));
    }

    public static bool operator ==(CellValueRule left, CellValueRule right)
    {
        if (object.ReferenceEquals(left, right))
        {
            return true;
        }

        if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
        {
            return false;
        }

        // Strings compare by value, but the formula byte arrays compare by reference, so equal
        // bytes in separate arrays make rules unequal. The formula text, encoder, range and cells
        // are not compared.
        if (left.hidden != right.hidden || left.bold != right.bold || left.italic != right.italic || left.striked != right.striked || left.name != right.name || left.formula1Bytes != right.formula1Bytes || left.formula2Bytes != right.formula2Bytes || left.comment != right.comment || left.tooltip != right.tooltip)
        {
            return false;
        }
        if (left.ruleKind != right.ruleKind || left.label != right.label)
        {
            return false;
        }
        if (left.scope != right.scope || left.valueOperator != right.valueOperator)
        {
            return false;
        }
        if (left.style != right.style)
        {
            return false;
        }
        // Format must be the very same instance, not merely an equal one.
        return object.ReferenceEquals(left.format, right.format);
    }

    public static bool operator !=(CellValueRule left, CellValueRule right)
    {
        return !(left == right);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Defers to the == operator, so Equals and == always agree.
        CellValueRule other = obj as CellValueRule;
        if (other == null)
        {
            return false;
        }
        return this == other;
    }

    public fbk Operator
    {
        get
        {
            return valueOperator;
        }
    }

    public fbi Scope
    {
        get
        {
            return scope;
        }
    }

    internal ChannelSet Encoder
    {
        get
        {
            return encoder;
        }
        set
        {
            encoder = value;
        }
    }

    public fbm Style
    {
        get
        {
            return style;
        }
        set
        {
            style = value;
        }
    }

    public bool IsHidden
    {
        get
        {
            return hidden;
        }
        set
        {
            hidden = value;
        }
    }

    public bool IsStriked
    {
        get
        {
            return striked;
        }
        set
        {
            striked = value;
        }
    }

    internal byte[] Formula1Bytes
    {
        get
        {
            return formula1Bytes;
        }
        set
        {
            formula1Bytes = value;
        }
    }

    /// <summary>
    /// The text is kept even if encoding fails. On any exception the bytes are cleared and the
    /// Formula1 getter falls back to this text.
    /// </summary>
    internal void SetFormula1(string formula)
    {
        formula1 = formula;

        try
        {
            formula1Bytes = exx.bkbz(formula, encoder);
        }
        catch (Exception)
        {
            formula1Bytes = null;
        }
    }

    public string Formula1
    {
        get
        {
            // When bytes exist the text is rebuilt from them against cells, so the raw formula1
            // text is ignored. An empty stored text is reported as null.
            if (formula1Bytes != null)
                return exx.bkal(Formula1Bytes, cells);
            if (formula1 != null && formula1 != "")
                return formula1;
            return null;
        }
    }

    internal byte[] Formula2Bytes
    {
        get
        {
            return formula2Bytes;
        }
        set
        {
            formula2Bytes = value;
        }
    }

    /// <summary>
    /// Same pattern as SetFormula1, for the second bound.
    /// </summary>
    internal void SetFormula2(string formula)
    {
        formula2 = formula;

        try
        {
            formula2Bytes = exx.bkbz(formula, encoder);
        }
        catch (Exception)
        {
            formula2Bytes = null;
        }
    }

    public string Formula2
    {
        get
        {
            // As in Formula1, decoded bytes win over the stored text, and empty text gives null.
            if (formula2Bytes != null)
                return exx.bkal(Formula2Bytes, cells);
            if (formula2 != null && formula2 != "")
                return formula2;
            return null;
        }
    }

    public bool IsBold
    {
        get
        {
            return bold;
        }
        set
        {
            bold = value;
        }
    }

    public bool IsItalic
    {
        get
        {
            return italic;
        }
        set
        {
            italic = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string Label
    {
        get
        {
            return label;
        }
        set
        {
            label = value;
        }
    }

    public string Comment
    {
        get
        {
            return comment;
        }
        set
        {
            comment = value;
        }
    }

    public string Tooltip
    {
        get
        {
            return tooltip;
        }
        set
        {
            tooltip = value;
        }
    }

    public fbj RuleKind
    {
        get
        {
            return ruleKind;
        }
    }

    internal evw Format
    {
        get
        {
            return format;
        }
        set
        {
            format = value;
        }
    }

    internal CellRange Range
    {
        get
        {
            return range;
        }
        set
        {
            range = value;
        }
    }

    internal egm Cells
    {
        get
        {
            return cells;
        }
        set
        {
            cells = value;
        }
    }

    public bool IsSatisfied
    {
        get
        {
            // Kinds not listed fall to the default and count as satisfied without looking at any
            // cell.
            switch (RuleKind)
            {
                case fbj.Custom:
                    return bexi();
                case fbj.Date:
                    // Date, Time and Decimal all require every cell to be Number or Rk typed
                    // before the bounds are compared.
                    if (!AllCellsAreNumbers(range, cells))
                    {
                        return false;
                    }
                    return AllCellsCompareNumbers();
                case fbj.List:
                    return AllCellsInList();
                case fbj.TextLength:
                    return AllCellsLengthCompare();
                case fbj.Time:
                    if (!AllCellsAreNumbers(range, cells))
                    {
                        return false;
                    }
                    return AllCellsCompareNumbers();
                case fbj.Decimal:
                    if (!AllCellsAreNumbers(range, cells))
                    {
                        return false;
                    }
                    return AllCellsCompareNumbers();
                case fbj.WholeNumber:
                    // WholeNumber uses the stricter check, which also rejects cells whose bcsi
                    // value TextHash.bmrr flags.
                    if (!AllCellsPassCheck(range, cells))
                    {
                        return false;
                    }
                    return AllCellsCompareNumbers();
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// Bounds are inclusive on both ends. If FirstRow exceeds LastRow, or FirstColumn exceeds
    /// LastColumn, no cell is visited and the result is true.
    /// </summary>
    internal bool AllCellsAreNumbers(CellRange cellRange, egm cellTable)
    {
        for (int i = cellRange.FirstRow; i <= cellRange.LastRow; i++)
        {
            for (int j = cellRange.FirstColumn; j <= cellRange.LastColumn; j++)
            {
                // A cell passes if its type is Number or Rk. The first cell of any other type ends
                // the scan with false.
                if (cellTable[i, j].cijj == fah.Number)
                {
                    continue;
                }

                if (cellTable[i, j].cijj != fah.Rk)
                {
                    return false;
                }
            }
        }

        return true;
    }

    internal bool AllCellsPassCheck(CellRange cellRange, egm cellTable)
    {
        for (int i = cellRange.FirstRow; i <= cellRange.LastRow; i++)
        {
            for (int j = cellRange.FirstColumn; j <= cellRange.LastColumn; j++)
            {
                // Same type test as AllCellsAreNumbers, followed by the extra bcsi check below.
                if (cellTable[i, j].cijj != fah.Number && cellTable[i, j].cijj != fah.Rk)
                {
                    return false;
                }

                if (TextHash.bmrr(cellTable[i, j].bcsi))
                {
                    return false;
                }
            }
        }

        return true;
    }

    internal bool AllCellsInList()
    {
        // The list formula is evaluated once, relative to the top-left cell of range. Only an eyd
        // result supplies allowed values; any other result leaves matches empty, so every cell
        // then fails.
        object obj = exx.bkbb(formula1Bytes, cells[range.FirstRow, range.FirstColumn]);
        ArrayList matches = new ArrayList();
        eyd ary = obj as eyd;

        if (ary != null)
        {
            // The source area's row and column bounds are inclusive. Its ulong indices are cast to
            // int to index cells.
            for (ulong r = ary.cksi; r <= ary.cksj; ++r)
            {
                for (ulong c = ary.cksk; c <= ary.cksl; ++c)
                {
                    matches.Add(cells[(int)r, (int)c].ciip);
                }
            }
        }

        //loop over range
        for (int r = range.FirstRow; r <= range.LastRow; ++r)
        {
            for (int c = range.FirstColumn; c <= range.LastColumn; ++c)
            {
                // for each cell, compare to see if any of the matches work to deem the cell a match
                bool isSame = false;
                object objCell = cells[r, c].ciip;
                // Linear scan: a cell matches when TextHash.bmrp returns 0 against any collected
                // value. Duplicates in matches are harmless.
                for (int i = 0; i < matches.Count; ++i)
                {
                    if (TextHash.bmrp(objCell, matches[i]) == 0)
                    {
                        isSame = true;
                        break;
                    }
                }

                if (!isSame)
                {
                    return false;
                }
            }
        }

        return true;
    }

    internal bool AllCellsCompareNumbers()
    {
        double value1 = Convert.ToDouble(exx.bkaz(formula1Bytes, cells[range.FirstRow, range.FirstColumn]));
        // Stays NaN for single-bound operators, where CompareByOperator never reads it.
        double value2 = double.NaN;

        if (valueOperator == fbk.Between || valueOperator == fbk.NotBetween)
        {
            value2 = Convert.ToDouble(exx.bkaz(formula2Bytes, cells[range.FirstRow, range.FirstColumn]));
        }

        for (int i = range.FirstRow; i <= range.LastRow; ++i)
        {
            for (int j = range.FirstColumn; j <= range.LastColumn; ++j)
            {
                // Compares the cell's bcsi number. The type check happens in the caller, not here.
                double numCell = cells[i, j].bcsi;
                if (!CompareByOperator(numCell, value1, value2, valueOperator))
                {
                    return false;
                }
            }
        }

        return true;
    }

    internal bool AllCellsLengthCompare()
    {
        // Bounds are found as in AllCellsCompareNumbers, but each cell is compared by the length
        // of its ciis text.
        double value1 = Convert.ToDouble(exx.bkaz(formula1Bytes, cells[range.FirstRow, range.FirstColumn]));
        double value2 = double.NaN;

        if (valueOperator == fbk.Between || valueOperator == fbk.NotBetween)
        {
            value2 = Convert.ToDouble(exx.bkaz(formula2Bytes, cells[range.FirstRow, range.FirstColumn]));
        }

        for (int i = range.FirstRow; i <= range.LastRow; ++i)
        {
            for (int j = range.FirstColumn; j <= range.LastColumn; ++j)
            {
                // Reads ciis.Length, so a cell whose ciis is null would throw here.
                double numCell = cells[i, j].ciis.Length;
                if (!CompareByOperator(numCell, value1, value2, valueOperator))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false only when the operator's test fails. Operators without a case return true.
    /// </summary>
    internal bool CompareByOperator(double value, double value1, double value2, fbk oper)
    {
        switch (oper)
        {
            case fbk.Between:
                // Between is inclusive at both ends. With value1 = 1 and value2 = 5, a value of 5
                // passes and 6 fails.
                if (value < value1 || value > value2)
                    return false;
                break;
            case fbk.NotBetween:
                // NotBetween is the exact complement. With bounds 1 and 5, a value of 5 fails and
                // 6 passes.
                if (value >= value1 && value <= value2)
                    return false;
                break;
            case fbk.Equal:
                if (value != value1)
                    return false;
                break;
            case fbk.NotEqual:
                if (value == value1)
                    return false;
                break;
            case fbk.GreaterThan:
                if (value <= value1)
                    return false;
                break;
            case fbk.GreaterThanOrEqual:
                if (value < value1)
                    return false;
                break;
            case fbk.LessThan:
                if (value >= value1)
                    return false;
                break;
            case fbk.LessThanOrEqual:
                if (value > value1)
                    return false;
                break;
        }
        return true;
    }
}
