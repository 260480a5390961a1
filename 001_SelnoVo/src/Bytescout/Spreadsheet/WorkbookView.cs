using Bytescout.Spreadsheet.Constants;

namespace Bytescout.Spreadsheet 
{
	public class WorkbookView
	{
		/// <summary>
		/// Defaults for a new workbook window: the first tab active, one tab selected, everything
		/// visible and all scroll bars and tabs shown.
		/// </summary>
		internal WorkbookView()
		{
			m_ActiveTab = 0;
			m_FirstVisibleTab = 0;
			m_SelectedTabCount = 1;
			// The tab bar ratio is kept in thousandths, so 600 gives the tab bar 60% of the width
			// next to the horizontal scroll bar.
			m_TabRatio = 600;

			// Size and position are stored in the units the file format uses, not in screen
			// pixels.
			m_Width = 9660;
			m_Height = 5490;
			m_Left = 0;
			m_Top = 0;

			m_VisibilityTypes = VisibilityTypes.visible;
			// Assigned through the property, which writes m_Visible despite that field's name.
			IsMinimized = false;

			m_ShowHorizontalScroll = true;
			m_ShowVerticalScroll = true;
			m_ShowSheetTabs = true;

			m_AutoFilterDateGrouping = true;
		}

		// The active worksheet tab.
		public ushort ActiveTab
		{
			set { m_ActiveTab = value;}
			get { return m_ActiveTab;}
		}

		// The first worksheet tab displayed on the screen.
		public ushort FirstVisibleTab
		{
			set { m_FirstVisibleTab = value;}
			get { return m_FirstVisibleTab;}
		}

		// The number of selected worksheet tabs.
		public ushort SelectedTabCount
		{
			// Defaults to 1, since the active tab is always counted as selected.
			set { m_SelectedTabCount = value;}
			get { return m_SelectedTabCount;}
		}

		// The worksheet tab bar ratio.
		public ushort TabRatio
		{
			set { m_TabRatio = value;}
			get { return m_TabRatio;}
		}

		// The width of the workbook window instance.
		public uint Width
		{
			set { m_Width = value;}
			get { return m_Width;}
		}

		// The height of the workbook window instance.
		public uint Height
		{
			set { m_Height = value;}
			get { return m_Height;}
		}

		// Left position of the workbook window instance.
		public int Left
		{
			set { m_Left = value;}
			get { return m_Left;}
		}

		// Top position of the workbook window instance
		public int Top
		{
			set { m_Top = value;}
			get { return m_Top;}
		}

		// Visibility of the workbook window instance
		internal VisibilityTypes Visibility
		{
			get { return m_VisibilityTypes;}
			set { m_VisibilityTypes = value;}
		}

		// If true, the workbook window is minimized.
		internal bool IsMinimized
		{
			set { m_Visible = value;}
			get { return m_Visible;}
		}

		// If true, the horizontal scroll bar is displayed. 
		public bool ShowHorizontalScroll
		{
			set { m_ShowHorizontalScroll = value;}
			get { return m_ShowHorizontalScroll;}
		}

		// If true, the vertical scroll bar is displayed. 
		public bool ShowVerticalScroll
		{
			set { m_ShowVerticalScroll = value;}
			get { return m_ShowVerticalScroll;}
		}

		// If true, the worksheet tabs are displayed. 
		public bool ShowSheetTabs
		{
			set { m_ShowSheetTabs = value;}
			get { return m_ShowSheetTabs;}
		}

		// Whether grouping dates into years/months/days when filtering by date
		public bool AutoFilterDateGrouping
		{
			set { m_AutoFilterDateGrouping = value;}
			get { return m_AutoFilterDateGrouping;}
		}


		ushort m_ActiveTab;
		ushort m_FirstVisibleTab; 
		ushort m_SelectedTabCount;
		ushort m_TabRatio;

		uint m_Width;
		uint m_Height;
		int m_Left;
		int m_Top;

		VisibilityTypes m_VisibilityTypes;
		/// <summary>
		/// Holds the minimized flag read and written by IsMinimized; true means minimized, not
		/// visible.
		/// </summary>
		bool m_Visible;

		bool m_ShowHorizontalScroll;
		bool m_ShowVerticalScroll;
		bool m_ShowSheetTabs;

		bool m_AutoFilterDateGrouping;	
	}
}
