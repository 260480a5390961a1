namespace Bytescout.Spreadsheet.Constants
{
	/// <summary>
	/// Lists special color index constants.
	/// </summary>
	public struct xlColorIndex
	{
		/// <summary>
		/// Indicates that this border, font or other style characteristic will be defined by automatic values.
		/// And the application is left to decide the border, font or color.
		/// </summary>
		public const short Automatic = -4105;

		/// <summary>
		/// No border, no font or etc.
		/// </summary>
		public const short None = -4142;
	}
}
