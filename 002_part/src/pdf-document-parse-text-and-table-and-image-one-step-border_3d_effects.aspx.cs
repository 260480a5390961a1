/// <summary>
/// Holds a cell's row, column and layer indices plus an optional anchor view, all readable and
/// writable. The constructor sets the indices, and the anchor stays null until assigned. Properties
/// store values as given, with no range checks.
/// </summary>
internal class CellCoordinates {
    private int row;

    private int column;

    private int layer;

    private CellView anchor;

    public CellCoordinates(int row, int column, int layer) {
        this.row = row;
        this.column = column;
        this.layer = layer;
    }

    public int Row {
        get {
            return row;
        }
        set {
            row = value;
        }
    }
    public int Column {
        get {
            return column;
        }
        set {
            column = value;
        }
    }
    public int Layer {
        get {
            return layer;
        }
        set {
            layer = value;
        }
    }
    public CellView Anchor {
        get {
            return anchor;
        }
        set {
            anchor = value;
        }
    }
}
