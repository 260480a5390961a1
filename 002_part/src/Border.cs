/*
 * Holds a chart border's color, line style and weight, keeping color and palette index in step:
 * setting either recomputes the other through PaletteMapper. Width converts between weight and
 * points, and equality compares color, style and weight only.
 */
using Bytescout.Spreadsheet;
using Bytescout.Spreadsheet.Constants;
using System;
using System.Drawing;

internal class Border
{
	private Color color = SystemColors.WindowText;

	/// <summary>
	/// Starts at -4105 to match the WindowText default; the ColorIndex setter treats this value as
	/// a reset to that color.
	/// </summary>
	private short colorIndex = -4105;

	private BorderLineStyle lineStyle = BorderLineStyle.Continuous;

	private LineWeight weight = LineWeight.Hairline;

	public Color Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
			colorIndex = PaletteMapper.bljq(value);
		}
	}

	public short ColorIndex
	{
		get
		{
			return colorIndex;
		}
		set
		{
			if (value == -4105)
			{
				colorIndex = value;
				color = SystemColors.WindowText;
				return;
			}
			// Index 58 is stored as 57, so reading ColorIndex back can differ from the value set.
			if (value == 58)
			{
				colorIndex = 57;
				color = PaletteMapper.bljp(57);
				return;
			}
			if (value > 60)
			{
				throw new SpreadsheetChartException(string.Format(ErrorMessages.bdnu, value.ToString(), StringTable2.ccbi("", 63113)));
			}
			colorIndex = value;
			color = PaletteMapper.bljp(value);
		}
	}

	public BorderLineStyle LineStyle
	{
		get
		{
			return lineStyle;
		}
		set
		{
			// Double and SlantDashDot throw; every other style is stored.
			if (value == BorderLineStyle.Double || value == BorderLineStyle.SlantDashDot)
			{
				throw new SpreadsheetChartException(string.Format(ErrorMessages.bdnu, value.ToString(), StringTable2.ccbi("", 59408)));
			}
			lineStyle = value;
		}
	}

	public LineWeight Weight
	{
		get
		{
			return weight;
		}
		set
		{
			weight = value;
		}
	}

	internal float Width
	{
		get
		{
			LineWeight current = weight;
			if (current == LineWeight.Medium)
			{
				return 2f;
			}
			if (current == LineWeight.Thin)
			{
				return 1f;
			}
			// Hairline, and any weight not matched above, reads as 0.25 points.
			if (current != LineWeight.Thick)
			{
				return 0.25f;
			}
			return 3f;
		}
		set
		{
			// Points become EMUs at 12700 per point, so thresholds fall at 0.5, 1.5 and 2.5
			// points; for example 1.2 gives 15240, which is Thin.
			int emu = (int)(value * 12700f);
			if (emu < 6350)
			{
				weight = LineWeight.Hairline;
			}
			else if (emu < 19050)
			{
				weight = LineWeight.Thin;
			}
			else if (emu < 31750)
			{
				weight = LineWeight.Medium;
			}
			else
			{
				weight = LineWeight.Thick;
			}
		}
	}

	public Border(BorderLineStyle lineStyle)
	{
		this.lineStyle = lineStyle;
	}

	internal Border()
	{
	}

	internal Border(BorderLineStyle lineStyle, LineWeight weight, Color color)
	{
		this.color = SystemColors.WindowText;
		colorIndex = -4105;
		this.lineStyle = BorderLineStyle.Continuous;
		this.weight = LineWeight.Hairline;
		this.lineStyle = lineStyle;
		this.weight = weight;
		// Assigning through the property also derives colorIndex.
		Color = color;
	}

	public override int GetHashCode()
	{
		// Uses the same fields that == compares, so equal borders hash alike.
		return color.GetHashCode() ^ lineStyle.GetHashCode() ^ weight.GetHashCode();
	}

	public static bool operator ==(Border left, Border right)
	{
		if ((object)left == null)
		{
			if ((object)right == null)
			{
				return true;
			}
			return false;
		}
		if ((object)right == null)
		{
			return false;
		}
		if ((object)left == right)
		{
			return true;
		}
		if (left.color != right.color || left.lineStyle != right.lineStyle)
		{
			return false;
		}
		if (left.weight != right.weight)
		{
			return false;
		}
		return true;
	}

	public static bool operator !=(Border left, Border right)
	{
		return !(left == right);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		Border other = obj as Border;
		if ((object)other == null)
		{
			return false;
		}
		return this == other;
	}
}
