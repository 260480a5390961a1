/// <summary>
/// Groups cell data with its view and overlay; the constructor stores a clone of the data, so null
/// data throws, and sets RenderIndex to -1.
/// </summary>
internal class CellRenderInfo {
    public CellData Data;

    public CellView View;

    public CellView Overlay;

    public override string ToString() {
     return (Data != null ? Data.ToString() : "") + ", RenderingCell: " + View.ToString();
  }

    public int RenderIndex = -1;

    public CellRenderInfo(CellData data, CellView view, CellView overlay) {
        Overlay = overlay;
        View = view;
        Data = data.Clone();
        RenderIndex = -1;
    }
}
