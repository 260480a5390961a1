using System;
using System.Drawing;
using System.Runtime.InteropServices;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// Holds information about a word in a fragment, such as its bounding rectangle definitions.
/// </summary>
internal class CharacterLayout
{
    /// <summary>
    /// The 0 base index of the fragment this word resides in.
    /// </summary>
    private int index;
    /// <summary>
    /// The rectangle that bounds the text.
    /// </summary>
    private RectangleF bounds;
    /// <summary>
    /// Page width and height positions for each glyphs of the text.
    /// </summary>
    private float[] offsets;

    /// <summary>
    /// The 0 base index of the fragment this word resides in.
    /// </summary>
    /// <value>The 0 base index of the fragment this word resides in.</value>
    public int Index
    {
        get
        {
            return index;
        }
        internal set
        {
            index = value;
        }
    }

    /// <summary>
    /// The rectangle that bounds the text.
    /// </summary>
    /// <value>The rectangle that bounds the text.</value>
    [ComVisible(false)]
    [Markup]
    public RectangleF Bounds
    {
        get
        {
            return bounds;
        }
        internal set
        {
            bounds = value;
        }
    }

    /// <summary>
    /// Gets a floating-point value representing the x-axis coordinate of the upper-left corner of this rectangle structure.
    /// </summary>
    /// <value>The left positions of the text.</value>
    public float X
    {
        get
        {
            return Bounds.X;
        }
    }

    /// <summary>
    /// Gets a floating-point value representing the y-axis coordinate of the upper-left corner of this rectangle structure.
    /// </summary>
    /// <value>The top positions of the text.</value>
    public float Y
    {
        get
        {
            return Bounds.Y;
        }
    }

    /// <summary>
    /// Gets the width of the text of this rectangle structure.
    /// </summary>
    /// <value>The width of the text.</value>
    public float Width
    {
        get
        {
            return Bounds.Width;
        }
    }

    /// <summary>
    /// Gets the height of the text of this rectangle structure.
    /// </summary>
    /// <value>The height of the text.</value>
    public float Height
    {
        get
        {
            return Bounds.Height;
        }
    }

    /// <summary>
    /// Gets the positions of the letters of the text.
    /// </summary>
    /// <returns>Letters width position of the text, within the page.</returns>
    public float[] Offsets
    {
        get
        {
            return offsets;
        }
        internal set
        {
            offsets = value;
        }
    }

    internal CharacterLayout(int index, float x, float y, float width, float height, float[] offsets)
    {
        Index = index;
        Bounds = new RectangleF(x, y, width, height);
        Offsets = offsets;
    }

    internal CharacterLayout(int index, RectangleF bounds, float[] offsets)
    {
        Index = index;
        Bounds = bounds;
        Offsets = offsets;
    }
}
