/*
 * Holds one placement: start and end points, an angle and the capture state it came from. Any code
 * can read these values, but only this assembly can set them.
 */
using System.Drawing;

internal class Placement
{
	/// <summary>
	/// Formats start X, start Y, end X, end Y and angle in that order.
	/// </summary>
	public override string ToString()
	{
		return string.Format("", new object[]
		{
			this.start.X,
			this.start.Y,
			this.end.X,
			this.end.Y,
			this.angle
		});
	}

	public CaptureState Source
	{
		get
		{
			return this.source;
		}
		internal set
		{
			this.source = value;
		}
	}

	public PointF Start
	{
		get
		{
			return this.start;
		}
		internal set
		{
			this.start = value;
		}
	}

	public PointF End
	{
		get
		{
			return this.end;
		}
		internal set
		{
			this.end = value;
		}
	}

	public float Angle
	{
		get
		{
			return this.angle;
		}
		internal set
		{
			this.angle = value;
		}
	}

	private CaptureState source;

	private PointF start = PointF.Empty;

	private PointF end = PointF.Empty;

	private float angle;
}
