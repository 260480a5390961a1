/// <summary>
/// Keeps the pictures (dgc) of one worksheet and derives each picture's anchor from the row sizes
/// bwmy[i].bwfj and column sizes bwmz[i].bvxz. File-name overloads load the image with
/// Image.FromFile and pass it to the Image overloads. An anchor comes from a start cell plus a
/// size, from an explicit cell span, or from an offset plus a size; the double overloads rescale
/// through worksheet.awiv and then take the offset path. bwtr and bwts hold the start row and
/// column, bwtt and bwtu the end ones.
/// </summary>
internal class ImageCollection : dhb, System.Collections.IEnumerable
{
    private Worksheet worksheet;
    private System.Collections.ArrayList pictures = new System.Collections.ArrayList();

    public ImageCollection(Worksheet sheet) :
        base()
    {
        worksheet = sheet;
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        return pictures.GetEnumerator();
    }

    public dgc this[int index]
    {
        get
        {
            return (dgc)pictures[index];
        }
    }

    public int Count
    {
        get
        {
            return pictures.Count;
        }
    }

    public dgc Add(int topRow, int leftColumn, string ImageFileName)
    {
        // Image.FromFile throws for a missing or unreadable file, and nothing is added.
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return Add(topRow, leftColumn, image);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc Add(int topRow, int leftColumn, System.Drawing.Image image)
    {
        return Add(topRow, leftColumn, image, image.Width, image.Height);
    }

    public dgc Add(int topRow, int leftColumn, string ImageFileName, int width, int height)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return Add(topRow, leftColumn, image, width, height);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc Add(int topRow, int leftColumn, System.Drawing.Image image, int width, int height)
    {
        dgc picture = new dgc(image, worksheet);
        picture.bwtr = topRow;
        picture.bwts = leftColumn;
        picture.bwtt = topRow;
        // Row sizes are summed from topRow until they reach height; bwtt ends on the last covered
        // row, and bwtw is the covered part of that row on a 0-255 scale, truncated: rows of 300
        // and height 450 give bwtt topRow+1, rowEdge 600 and bwtw (300-600+450)/300*255 = 127.5,
        // stored as 127.
        uint rowEdge = worksheet.bwmy[topRow].bwfj;
        while (height > rowEdge)
        {
            picture.bwtt = picture.bwtt + 1;
            rowEdge += worksheet.bwmy[picture.bwtt].bwfj;
        }
        picture.bwtw = (ushort)((double)(ushort)(worksheet.bwmy[picture.bwtt].bwfj - rowEdge + height) / worksheet.bwmy[picture.bwtt].bwfj * 255);
        picture.bwtu = leftColumn;
        // Columns repeat this walk on bvxz with a 0-1023 scale; the start offsets bwtv and bwtx
        // stay unset here.
        uint columnEdge = worksheet.bwmz[leftColumn].bvxz;
        while (width > columnEdge)
        {
            picture.bwtu = picture.bwtu + 1;
            columnEdge += worksheet.bwmz[picture.bwtu].bvxz;
        }
        picture.bwty = (ushort)((double)(ushort)(worksheet.bwmz[picture.bwtu].bvxz - columnEdge + width) / worksheet.bwmz[picture.bwtu].bvxz * 1023);
        // The first picture is named "0", the next "1", and so on.
        picture.Name = ("" + pictures.Count);
        pictures.Add(picture);
        return picture;
    }

    public dgc AddByCellImageFile(int topRow, int leftColumn, int bottomRow, int rightColumn, string ImageFileName)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return AddSpan(topRow, leftColumn, bottomRow, rightColumn, image);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc AddSpan(int topRow, int leftColumn, int bottomRow, int rightColumn, System.Drawing.Image image)
    {
        // Equal bounds make a one-cell span; reversed bounds throw ArgumentException before any
        // picture is created.
        if (topRow > bottomRow)
            throw new System.ArgumentException("");
        if (leftColumn > rightColumn)
            throw new System.ArgumentException("");
        dgc picture = new dgc(image, worksheet);
        picture.bwtr = topRow;
        picture.bwts = leftColumn;
        // End row and column are stored one past the span and no fractions are set, so whole cells
        // are covered: rows 2 to 4 give bwtt 5.
        picture.bwtt = bottomRow + 1;
        picture.bwtu = rightColumn + 1;
        picture.Name = "" + pictures.Count.ToString();
        pictures.Add(picture);
        return picture;
    }

    public dgc Add(string ImageFileName, int left, int top)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return Add(image, left, top);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc Add(System.Drawing.Image image, int left, int top)
    {
        return Add(image, left, top, image.Width, image.Height);
    }

    public dgc Add(string ImageFileName, int left, int top, int width, int height)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return Add(image, left, top, width, height);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc Add(System.Drawing.Image image, int left, int top, int width, int height)
    {
        dgc picture = new dgc(image, worksheet);
        // The start row is found by summing row sizes from row 0 until they reach top, and bwtv is
        // where the picture begins inside it, rounded on a 0-255 scale: rows of 300 and top 450
        // give bwtr 1, rowEdge 600 and bwtv Math.Round(127.5) = 128.
        picture.bwtr = 0;
        uint rowEdge = worksheet.bwmy[0].bwfj;
        while (top > rowEdge)
        {
            picture.bwtr = picture.bwtr + 1;
            rowEdge += worksheet.bwmy[picture.bwtr].bwfj;
        }
        picture.bwtv = (ushort)System.Math.Round((double)(ushort)(worksheet.bwmy[picture.bwtr].bwfj - rowEdge + top) / worksheet.bwmy[picture.bwtr].bwfj * 255);
        picture.bwtt = picture.bwtr;
        // rowEdge restarts as the part of the start row below the picture, rebuilt from the
        // rounded bwtv: 300 - round(300/255*128) = 149; height 200 then gives bwtt 2, rowEdge 449
        // and bwtw round(51/300*255) = 43.
        rowEdge = worksheet.bwmy[picture.bwtt].bwfj - (uint)System.Math.Round(worksheet.bwmy[picture.bwtt].bwfj / 255d * picture.bwtv);
        while (height > rowEdge)
        {
            picture.bwtt = picture.bwtt + 1;
            rowEdge += worksheet.bwmy[picture.bwtt].bwfj;
        }
        picture.bwtw = (ushort)System.Math.Round((double)(ushort)(worksheet.bwmy[picture.bwtt].bwfj - rowEdge + height) / worksheet.bwmy[picture.bwtt].bwfj * 255);
        // Columns repeat these steps on bvxz with a 0-1023 scale, filling bwts, bwtx, bwtu and
        // bwty.
        picture.bwts = 0;
        uint columnEdge = worksheet.bwmz[0].bvxz;
        while (left > columnEdge)
        {
            picture.bwts = picture.bwts + 1;
            columnEdge += worksheet.bwmz[picture.bwts].bvxz;
        }
        picture.bwtx = (ushort)System.Math.Round((double)(ushort)(worksheet.bwmz[picture.bwts].bvxz - columnEdge + left) / worksheet.bwmz[picture.bwts].bvxz * 1023);
        picture.bwtu = picture.bwts;
        columnEdge = worksheet.bwmz[picture.bwtu].bvxz - (uint)System.Math.Round(worksheet.bwmz[picture.bwtu].bvxz / 1023d * picture.bwtx);
        while (width > columnEdge)
        {
            picture.bwtu = picture.bwtu + 1;
            columnEdge += worksheet.bwmz[picture.bwtu].bvxz;
        }
        picture.bwty = (ushort)System.Math.Round((double)(ushort)(worksheet.bwmz[picture.bwtu].bvxz - columnEdge + width) / worksheet.bwmz[picture.bwtu].bvxz * 1023);
        picture.Name = ("" + pictures.Count);
        pictures.Add(picture);
        return picture;
    }

    public dgc Add(double left, double top, string ImageFileName)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return Add(left, top, image);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc Add(double left, double top, System.Drawing.Image image)
    {
        // Left and top are multiplied by 20, divided by awcp and awcq and rounded, so left 30 with
        // awcp 15 becomes 40; the image's own size is used.
        return Add(image, (int)System.Math.Round(((left * 20) / worksheet.awiv.awcp)), (int)System.Math.Round(((top * 20) / worksheet.awiv.awcq)), image.Width, image.Height);
    }

    public dgc AddScaledFile(string ImageFileName, double top, double left, double bottom, double right)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName);
        return AddScaled(image, top, left, bottom, right);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public dgc AddScaled(System.Drawing.Image image, double top, double left, double bottom, double right)
    {
        // Reversed bounds throw ArgumentException; the size comes from right-left and bottom-top,
        // scaled like the position.
        if (top > bottom)
            throw new System.ArgumentException("");
        if (left > right)
            throw new System.ArgumentException("");
        return Add(image, (int)System.Math.Round(((left * 20) / worksheet.awiv.awcp)), (int)System.Math.Round(((top * 20) / worksheet.awiv.awcq)), (int)System.Math.Round((((right - left) * 20) / worksheet.awiv.awcp)), (int)System.Math.Round((((bottom - top) * 20) / worksheet.awiv.awcq)));
    }

    internal dgc Add(System.Drawing.Image image)
    {
        // No anchor fields or Name are set here.
        dgc picture = new dgc(image, worksheet);
        pictures.Add(picture);
        return picture;
    }
}
