/*
 * Main window of a document viewer built around an embedded viewer control. The constructor reads
 * the command line, loads an embedded font, applies white-label and saved window settings, and
 * fills the navigation tree's tooltips and tags from an XML file. OnLoad restores the splitters
 * and queues RunStartupActions, which may open a document. OpenDocument clears the per-document
 * state, updates the recent list and hands the file to the viewer; if that fails, the form goes
 * back to the document the viewer still shows. Printing renders one page per PrintPage call, and
 * closing writes the window and recent-list state back to AppStartup.MainConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Bytescout.PDFViewer;

internal sealed partial class MainForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Win32 call that registers font bytes held in memory with GDI for this process; pcFonts
	/// receives the number of fonts installed.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx")]
	private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

	/// <summary>
	/// Empty until a document is chosen. It is set from a single command-line argument, by
	/// OpenDocument and by KeepShownDocument. A non-empty value enables printing and is saved as
	/// the recent document on close.
	/// </summary>
	internal string DocumentPath
	{
		get
		{
			return this.documentPath;
		}
		set
		{
			this.documentPath = value;
		}
	}

	internal string StartFolder
	{
		get
		{
			return this.startFolder;
		}
		set
		{
			this.startFolder = value;
		}
	}

	internal string DocumentPassword
	{
		get
		{
			return this.documentPassword;
		}
		set
		{
			this.documentPassword = value;
		}
	}

	/// <summary>
	/// This property and the ones below pass straight through to the viewer control, so the rest of
	/// the program reads viewer state through the form.
	/// </summary>
	internal int CurrentPageIndex
	{
		get
		{
			return this.pdfViewer.CurrentPageIndex;
		}
		set
		{
			this.pdfViewer.CurrentPageIndex = value;
		}
	}

	internal int PageCount
	{
		get
		{
			return this.pdfViewer.PageCount;
		}
	}

	internal Rectangle[] Selection
	{
		get
		{
			return this.pdfViewer.Selection;
		}
		set
		{
			this.pdfViewer.Selection = value;
		}
	}

	internal RectangleF[] SelectionInPoints
	{
		get
		{
			return this.pdfViewer.SelectionInPoints;
		}
		set
		{
			this.pdfViewer.SelectionInPoints = value;
		}
	}

	internal bool IsDocumentLoaded
	{
		get
		{
			return this.pdfViewer.IsDocumentLoaded;
		}
	}

	/// <summary>
	/// The add and remove accessors subscribe handlers directly on the viewer, so handlers receive
	/// whatever sender and arguments the viewer raises.
	/// </summary>
	internal event SelectionChangedEventHandler SelectionChanged
	{
		add
		{
			this.pdfViewer.SelectionChanged += value;
		}
		remove
		{
			this.pdfViewer.SelectionChanged -= value;
		}
	}

	internal event EventHandler DocumentChanged
	{
		add
		{
			this.pdfViewer.DocumentChanged += value;
		}
		remove
		{
			this.pdfViewer.DocumentChanged -= value;
		}
	}

	internal event EventHandler CurrentPageIndexChanged
	{
		add
		{
			this.pdfViewer.CurrentPageIndexChanged += value;
		}
		remove
		{
			this.pdfViewer.CurrentPageIndexChanged -= value;
		}
	}

	/// <summary>
	/// Set by OpenDocument from PathValidator.ita; when false, the DPI properties are read from the
	/// file as an image.
	/// </summary>
	private bool IsPdfFile
	{
		get
		{
			return this.isPdfFile;
		}
		set
		{
			this.isPdfFile = value;
		}
	}

	/// <summary>
	/// Zero until a non-PDF file is opened; 96 is used when the file cannot be read as an image.
	/// </summary>
	private float HorizontalDpi
	{
		get
		{
			return this.horizontalDpi;
		}
		set
		{
			this.horizontalDpi = value;
		}
	}

	private float VerticalDpi
	{
		get
		{
			return this.verticalDpi;
		}
		set
		{
			this.verticalDpi = value;
		}
	}

	/// <summary>
	/// With exactly one argument, it becomes DocumentPath only if the file exists and its
	/// lowercased extension is in the list; otherwise it is silently ignored. With two or more
	/// arguments, no document is taken and only the folder switch is looked for.
	/// </summary>
	internal MainForm(string[] a)
	{
		if (a.Length != 0)
		{
			if (a.Length == 1)
			{
				if (File.Exists(a[0]))
				{
					// Path.GetExtension keeps the leading dot, so the lowercased extension is
					// matched in that form against the entries below.
					List<string> list = new List<string>
					{
						StringDecoder.Lookup("", 62124),
						StringDecoder.Lookup("", 60392),
						StringDecoder.Lookup("", 58016),
						StringDecoder.Lookup("", 60518),
						StringDecoder.Lookup("", 61184),
						StringDecoder.Lookup("", 59961),
						StringDecoder.Lookup("", 57900)
					};
					if (list.Contains(Path.GetExtension(a[0]).ToLower()))
					{
						this.DocumentPath = a[0];
					}
				}
			}
			else
			{
				for (int i = 0; i < a.Length; i++)
				{
					// The switch is matched case-insensitively, and the i + 1 check skips a switch
					// given as the last argument. When the switch appears more than once, the last
					// one wins. Example: arguments "x", switch, "C:\Docs\" give StartFolder
					// "C:\Docs".
					if (a[i].ToLower() == StringDecoder.Lookup("", 59939) && i + 1 < a.Length)
					{
						this.StartFolder = a[i + 1].TrimEnd(new char[]
						{
							'\\',
							'/'
						});
					}
				}
			}
		}
		// Any failure here is swallowed and AppFont stays null. A missing resource yields a null
		// stream, whose Length then throws inside this try.
		try
		{
			using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecoder.Lookup("", 63520)))
			{
				// The bytes are copied to unmanaged memory because both GDI and the private font
				// collection take a pointer rather than a managed array.
				IntPtr intPtr = fontMemory = Marshal.AllocCoTaskMem((int)manifestResourceStream.Length);
				byte[] array = new byte[manifestResourceStream.Length];
				manifestResourceStream.Read(array, 0, (int)manifestResourceStream.Length);
				Marshal.Copy(array, 0, intPtr, (int)manifestResourceStream.Length);
				uint num = 0U;
				// Registering the bytes with GDI as well as GDI+ lets controls that draw text
				// through GDI use the font too.
				MainForm.AddFontMemResourceEx(intPtr, (uint)array.Length, IntPtr.Zero, ref num);
				this.fontCollection.AddMemoryFont(intPtr, array.Length);
				// The first family in the collection is used at 9 points.
				MainForm.AppFont = new Font(this.fontCollection.Families[0], 9f);
			}
		}
		catch
		{
		}
		// Must run before the white-label switches below, because the buttons and separators are
		// created here.
		this.InitializeComponent();
		// With no white-label settings, every toolbar button stays as the designer left it.
		if (AppStartup.WhiteLabel != null)
		{
			if (AppStartup.WhiteLabel.HideToolbarAdvertisingButtons)
			{
				this.helpButton.Visible = false;
				this.buyButton.Visible = false;
				this.shopButton.Visible = false;
				this.supportButton.Visible = false;
			}
			if (AppStartup.WhiteLabel.HideFullScreenButton)
			{
				this.fullScreenButton.Visible = false;
				this.fullScreenSeparator.Visible = false;
			}
			if (AppStartup.WhiteLabel.HidePrintButton)
			{
				this.printButton.Visible = false;
				this.printSeparator.Visible = false;
			}
			if (AppStartup.WhiteLabel.HidePreferencesButton)
			{
				this.preferencesButton.Visible = false;
				this.preferencesSeparator.Visible = false;
			}
		}
		// Set before any InputFile is assigned in OpenDocument.
		this.pdfViewer.RegistrationName = StringDecoder.Lookup("", 58937);
		this.pdfViewer.RegistrationKey = StringDecoder.Lookup("", 61146);
		this.pdfViewer.ProgressChanged += this.OnOngoingOperationProgress;
		this.pdfViewer.NightMode = AppStartup.MainConfig.NightMode;
		Rectangle windowPlacement = AppStartup.MainConfig.WindowPlacement;
		// A saved placement is reused only if it is non-empty and lies entirely inside the primary
		// working area. A window saved partly on a monitor to the right, with Right beyond the
		// working area, is centered instead.
		if (windowPlacement == Rectangle.Empty || windowPlacement.Left < 0 || windowPlacement.Top < 0 || windowPlacement.Right > SystemInformation.WorkingArea.Right || windowPlacement.Bottom > SystemInformation.WorkingArea.Bottom)
		{
			base.StartPosition = FormStartPosition.CenterScreen;
		}
		else
		{
			base.Bounds = windowPlacement;
		}
		// When custom settings exist, they alone decide maximizing, and MainConfig's
		// MaximizeOnStart and IsMaximized are not consulted.
		if (AppStartup.CustomSettings != null)
		{
			if (AppStartup.CustomSettings.MaximizeOnStartup)
			{
				base.WindowState = FormWindowState.Maximized;
			}
			if (AppStartup.CustomSettings.TopmostWindow)
			{
				base.TopMost = true;
			}
		}
		else if (AppStartup.MainConfig.MaximizeOnStart || AppStartup.MainConfig.IsMaximized)
		{
			base.WindowState = FormWindowState.Maximized;
		}
		this.hostSplit.Panel2Collapsed = true;
		if (AppStartup.WhiteLabel != null && AppStartup.WhiteLabel.HideSideBar)
		{
			this.sideBarSplitter.Panel1Collapsed = true;
		}
		else
		{
			// A metadata file next to the executable takes precedence over the embedded resource.
			// A load failure shows a message and construction continues; without a root element,
			// the loop below is skipped.
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				string text = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), StringDecoder.Lookup("", 58715));
				if (File.Exists(text))
				{
					xmlDocument.Load(text);
				}
				else
				{
					using (Stream manifestResourceStream2 = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecoder.Lookup("", 63733)))
					{
						xmlDocument.Load(manifestResourceStream2);
					}
				}
			}
			catch
			{
				MessageBox.Show(StringDecoder.Lookup("", 60630), Application.ProductName);
			}
			if (xmlDocument.DocumentElement != null)
			{
				// For each selected element with a non-empty name attribute, one child's text
				// becomes the tooltip. Three other children's texts, with "" when a child is
				// missing, become the tag, but only when the first or third is non-empty. A
				// repeated name makes Dictionary.Add throw, and because this code is outside the
				// try, that exception leaves the constructor.
				XmlNodeList xmlNodeList = xmlDocument.DocumentElement.SelectNodes(StringDecoder.Lookup("", 58176));
				if (xmlNodeList != null)
				{
					foreach (object obj in xmlNodeList)
					{
						XmlElement xmlElement = (XmlElement)obj;
						string attribute = xmlElement.GetAttribute(StringDecoder.Lookup("", 62504));
						if (!string.IsNullOrEmpty(attribute))
						{
							XmlNode xmlNode = xmlElement.SelectSingleNode(StringDecoder.Lookup("", 62235));
							if (xmlNode != null)
							{
								this.nodeToolTips.Add(attribute, xmlNode.InnerText);
							}
							XmlNode xmlNode2 = xmlElement.SelectSingleNode(StringDecoder.Lookup("", 61467));
							string text2 = (xmlNode2 != null) ? xmlNode2.InnerText : "";
							xmlNode2 = xmlElement.SelectSingleNode(StringDecoder.Lookup("", 62720));
							string text3 = (xmlNode2 != null) ? xmlNode2.InnerText : "";
							xmlNode2 = xmlElement.SelectSingleNode(StringDecoder.Lookup("", 57764));
							string text4 = (xmlNode2 != null) ? xmlNode2.InnerText : "";
							if (!string.IsNullOrEmpty(text2) || !string.IsNullOrEmpty(text4))
							{
								// The tag keeps the three texts in this fixed order, so readers of
								// TreeNode.Tag index them by position.
								this.nodeTags.Add(attribute, new object[]
								{
									text2,
									text3,
									text4
								});
							}
						}
					}
				}
			}
			// Runs only after both dictionaries are filled, since it looks nodes up by
			// TreeNode.Name.
			this.ApplyNodeMetadata(this.navigationTree.Nodes);
			this.navigationTree.ExpandAll();
		}
		if (AppStartup.WhiteLabel != null && AppStartup.WhiteLabel.HideStatusBar)
		{
			this.statusStrip.Visible = false;
		}
		// ExcludedNames holds the recent-document paths; an empty saved string yields an empty
		// list because empty entries are removed.
		this.ExcludedNames.AddRange(AppStartup.MainConfig.RecentDocumentList.Split(new char[]
		{
			'|'
		}, StringSplitOptions.RemoveEmptyEntries));
		this.pdfViewer.SelectionChanged += this.OnSelectionChanged;
		// Idle fires each time the message queue empties, which keeps the print button's enabled
		// state in step with DocumentPath.
		Application.Idle += this.OnApplicationIdle;
		// Adds 6 pixels of padding to the font height; for example, a 15-pixel font height gives
		// 21-pixel rows.
		this.navigationTree.ItemHeight = (int)((float)this.navigationTree.Font.GetHeight() + 6f);
	}

	/// <summary>
	/// Walks the tree depth-first and matches each node by Name; nodes without an entry keep their
	/// existing tooltip and tag.
	/// </summary>
	private void ApplyNodeMetadata(TreeNodeCollection a)
	{
		foreach (object obj in a)
		{
			TreeNode treeNode = (TreeNode)obj;
			string text;
			if (this.nodeToolTips.TryGetValue(treeNode.Name, out text))
			{
				treeNode.ToolTipText = text;
			}
			object[] array;
			if (this.nodeTags.TryGetValue(treeNode.Name, out array))
			{
				treeNode.Tag = array;
			}
			this.ApplyNodeMetadata(treeNode.Nodes);
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		string text = "";
		// An empty name makes the title just the application title.
		this.UpdateTitle(text);
		if (this.navigationTree.Nodes.Count > 0)
		{
			this.navigationTree.SelectedNode = this.navigationTree.Nodes[0];
		}
		base.OnLoad(e);
		// A value of -1 means no splitter distance was saved, so the designer's distance is kept.
		if (AppStartup.MainConfig.SplitterDistance1 != -1)
		{
			this.sideBarSplitter.SplitterDistance = AppStartup.MainConfig.SplitterDistance1;
		}
		if (AppStartup.MainConfig.SplitterDistance2 != -1)
		{
			this.hostSplit.SplitterDistance = AppStartup.MainConfig.SplitterDistance2;
		}
		// BeginInvoke queues the startup actions until after load handling finishes, so any
		// dialogs they open appear over the shown window.
		this.BeginInvoke(new MethodInvoker(this.RunStartupActions));
	}

	/// <summary>
	/// A document given on the command line wins and ends the method. Otherwise the steps are not
	/// exclusive: the recent document may open, then the open dialog and the startup menu may still
	/// follow, in that order.
	/// </summary>
	private void RunStartupActions()
	{
		if (!string.IsNullOrEmpty(this.DocumentPath))
		{
			this.OpenDocument(this.DocumentPath);
			return;
		}
		if (AppStartup.MainConfig.OpenRecentDocumentOnStartup && !string.IsNullOrEmpty(AppStartup.MainConfig.RecentDocument) && File.Exists(AppStartup.MainConfig.RecentDocument))
		{
			this.OpenDocument(AppStartup.MainConfig.RecentDocument);
		}
		if (AppStartup.MainConfig.ShowOpenFileOnStartup)
		{
			this.OnOpenClick(this, EventArgs.Empty);
		}
		if ((AppStartup.WhiteLabel == null || !AppStartup.WhiteLabel.HideStartupMenu) && AppStartup.MainConfig.ShowStartupMenu)
		{
			using (StartupMenuForm startupMenuForm = new StartupMenuForm())
			{
				if (startupMenuForm.ShowDialog() == DialogResult.OK)
				{
					this.OnOpenClick(this, EventArgs.Empty);
				}
			}
		}
	}

	private void OnApplicationIdle(object a, EventArgs b)
	{
		bool flag = !string.IsNullOrEmpty(this.DocumentPath);
		this.printButton.Enabled = flag;
	}

	/// <summary>
	/// Bounds are saved only when not maximized, so the normal-size rectangle survives a maximized
	/// session. A minimized window's bounds are saved too; off-screen coordinates then fail the
	/// constructor's check and the window is centered.
	/// </summary>
	protected override void OnClosing(CancelEventArgs e)
	{
		AppStartup.MainConfig.IsMaximized = (base.WindowState == FormWindowState.Maximized);
		if (base.WindowState != FormWindowState.Maximized)
		{
			AppStartup.MainConfig.WindowPlacement = base.Bounds;
		}
		AppStartup.MainConfig.SplitterDistance1 = this.sideBarSplitter.SplitterDistance;
		AppStartup.MainConfig.SplitterDistance2 = this.hostSplit.SplitterDistance;
		base.OnClosing(e);
	}

	protected override void OnClosed(EventArgs e)
	{
		AppStartup.MainConfig.RecentDocument = this.DocumentPath;
		// Joined with a looked-up separator, while the constructor splits on '|'.
		AppStartup.MainConfig.RecentDocumentList = string.Join(StringDecoder.Lookup("", 59186), this.ExcludedNames.ToArray());
		AppStartup.MainConfig.NightMode = this.pdfViewer.NightMode;
		AppStartup.MainConfig.Save();
		// Each directory is deleted recursively, and a failure on one does not stop the others.
		foreach (string text in this.tempDirectories)
		{
			try
			{
				Directory.Delete(text, true);
			}
			catch
			{
			}
		}
		base.OnClosed(e);
	}

	/// <summary>
	/// The title is the document name plus a looked-up suffix, followed by the white-label title or
	/// a format string filled with the assembly version.
	/// </summary>
	private void UpdateTitle(string a)
	{
		string str = "";
		if (!string.IsNullOrEmpty(a))
		{
			str = a + StringDecoder.Lookup("", 60693);
		}
		string text;
		if (AppStartup.WhiteLabel != null)
		{
			text = str + AppStartup.WhiteLabel.ApplicationTitle;
		}
		else
		{
			text = str + string.Format(StringDecoder.Lookup("", 59010), Assembly.GetExecutingAssembly().GetName().Version);
		}
		this.Text = text;
	}

	/// <summary>
	/// The white-label custom dialog path returns whether or not a file was chosen; it passes
	/// StartFolder in through bqci and reads the chosen path from bqcj.
	/// </summary>
	internal void OnOpenClick(object a, EventArgs b)
	{
		if (AppStartup.WhiteLabel != null)
		{
			if (AppStartup.WhiteLabel.CustomOpenFileDialog)
			{
				using (CustomOpenDialog customOpenDialog = new CustomOpenDialog
				{
					bqci = this.StartFolder
				})
				{
					if (customOpenDialog.ShowDialog() == DialogResult.OK)
					{
						this.OpenDocument(customOpenDialog.bqcj);
						return;
					}
				}
				return;
			}
		}
		// Falls back to a folder under the startup path; OpenDocument later replaces this with the
		// opened file's folder, so the next dialog starts there.
		if (string.IsNullOrEmpty(AppStartup.MainConfig.LastOpenFolder))
		{
			AppStartup.MainConfig.LastOpenFolder = Path.Combine(Application.StartupPath, StringDecoder.Lookup("", 57636));
		}
		using (OpenFileDialog openFileDialog = new OpenFileDialog())
		{
			openFileDialog.Title = StringDecoder.Lookup("", 57990);
			openFileDialog.Filter = StringDecoder.Lookup("", 60925);
			openFileDialog.InitialDirectory = AppStartup.MainConfig.LastOpenFolder;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.OpenDocument(openFileDialog.FileName);
			}
		}
	}

	/// <summary>
	/// Clears state tied to the previous document; PageSelections is cleared separately by
	/// OpenDocument.
	/// </summary>
	private void ResetDocumentState()
	{
		this.PageRectangle = RectangleF.Empty;
		this.HighlightRectangles = null;
		this.CurrentSelection = null;
		this.TextBlocks = null;
		this.PageImage = null;
		this.PageGuides = null;
		this.TableRegions = null;
		this.PrimaryRegions.Clear();
		this.BlueRegions.Clear();
	}

	internal void OpenDocument(string a)
	{
		this.ResetDocumentState();
		this.PageSelections.Clear();
		this.RefreshViewer();
		this.StopRequested = false;
		this.DocumentPath = a;
		AppStartup.MainConfig.LastOpenFolder = Path.GetDirectoryName(this.DocumentPath);
		// Entries matched by IsTargetName are removed, and the new path is put first. The list is
		// capped at 16: a full list of 16 plus the new path drops the entry at index 16.
		this.ExcludedNames.RemoveAll(this.IsTargetName);
		this.ExcludedNames.Insert(0, this.DocumentPath);
		if (this.ExcludedNames.Count > 16)
		{
			this.ExcludedNames.RemoveRange(16, this.ExcludedNames.Count - 16);
		}
		this.UpdateTitle(Path.GetFileName(this.DocumentPath));
		// The toolbar and cursors stay in the busy state until the finally block, which restores
		// them on every outcome.
		this.mainToolStrip.Enabled = false;
		base.UseWaitCursor = true;
		this.pdfViewer.Cursor = Cursors.WaitCursor;
		this.IsPdfFile = PathValidator.ita(this.DocumentPath);
		if (!this.IsPdfFile)
		{
			try
			{
				using (MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(this.DocumentPath)))
				{
					using (Image image = Image.FromStream(memoryStream))
					{
						this.HorizontalDpi = image.HorizontalResolution;
						this.VerticalDpi = image.VerticalResolution;
					}
				}
			}
			catch
			{
				this.HorizontalDpi = 96f;
				this.VerticalDpi = 96f;
			}
		}
		try
		{
			// Assigning InputFile loads the file within the setter, which is why load errors are
			// caught here. A cancellation resets the progress UI and StopRequested; both error
			// paths then return to the viewer's current document.
			this.pdfViewer.InputFile = this.DocumentPath;
		}
		catch (PDFViewerCancellationException)
		{
			this.StatusLabel.Text = StringDecoder.Lookup("", 62258);
			this.StatusProgressBar.Visible = false;
			this.CancelButton.Visible = false;
			this.StopRequested = false;
			this.KeepShownDocument();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Application.ProductName);
			this.KeepShownDocument();
		}
		finally
		{
			base.UseWaitCursor = false;
			this.pdfViewer.Cursor = Cursors.Default;
			this.mainToolStrip.Enabled = true;
		}
	}

	// after a failed open the viewer still shows the document it showed before
	private void KeepShownDocument()
	{
		this.DocumentPath = this.pdfViewer.InputFile;
		this.DocumentPassword = this.pdfViewer.DocumentPassword;
		this.UpdateTitle(Path.GetFileName(this.DocumentPath));
	}

	private void OnPrintClick(object a, EventArgs b)
	{
		// Reset for each print job because OnPrintPage advances the index across pages. Margins
		// are in hundredths of an inch, so 39 is about 0.39 inch.
		this.printPageIndex = 0;
		PrintDocument printDocument = new PrintDocument();
		printDocument.DefaultPageSettings.Margins = new Margins(39, 39, 39, 39);
		printDocument.PrintPage += this.OnPrintPage;
		// The print document, with OnPrintPage attached, is handed to the dialog through bqcb.
		using (PrintSettingsDialog printSettingsDialog = new PrintSettingsDialog())
		{
			printSettingsDialog.bqcb = printDocument;
			printSettingsDialog.StartPosition = FormStartPosition.CenterScreen;
			printSettingsDialog.Width = 800;
			printSettingsDialog.Height = 600;
			printSettingsDialog.ShowDialog(this);
		}
	}

	/// <summary>
	/// Each call reopens the document with a new exporter and renders page printPageIndex at the
	/// printer's DPI. The image is scaled to the margin width, or to the margin height if that
	/// width makes it too tall, and drawn at the top-left margin corner.
	/// </summary>
	private void OnPrintPage(object a, PrintPageEventArgs b)
	{
		this.Cursor = Cursors.WaitCursor;
		try
		{
			using (PdfImageExporter pdfImageExporter = new PdfImageExporter(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel))
			{
				Rectangle marginBounds = b.MarginBounds;
				pdfImageExporter.DocumentPassword = this.DocumentPassword;
				pdfImageExporter.OpenFile(this.DocumentPath);
				using (Image image = pdfImageExporter.RenderImage(this.printPageIndex, b.Graphics.DpiX))
				{
					float num = (float)marginBounds.Width / (float)image.Width;
					int num2 = marginBounds.Width;
					int num3 = (int)((float)image.Height * num);
					// Example: margins 750x1000 and image 1500x2400 give scale 0.5 and height
					// 1200, which exceeds 1000. The scale then becomes 1000/2400, giving 625x1000.
					if (num3 > marginBounds.Height)
					{
						num = (float)marginBounds.Height / (float)image.Height;
						num2 = (int)((float)image.Width * num);
						num3 = marginBounds.Height;
					}
					b.Graphics.DrawImage(image, new Rectangle(marginBounds.X, marginBounds.Y, num2, num3), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
				}
				// For a 3-page document, calls at index 0 and 1 request more pages, and the call
				// at index 2 leaves HasMorePages false, ending the job.
				if (this.printPageIndex < pdfImageExporter.GetPageCount() - 1)
				{
					this.printPageIndex++;
					b.HasMorePages = true;
				}
			}
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Sent to the viewer at once; KeepShownDocument later reads the viewer's password back.
	/// </summary>
	private void OnPasswordClick(object a, EventArgs b)
	{
		this.DocumentPassword = TextInputDialog.Show(StringDecoder.Lookup("", 61823), StringDecoder.Lookup("", 61666));
		this.pdfViewer.DocumentPassword = this.DocumentPassword;
	}

	private int printPageIndex;

	private bool hasPendingLoad;

	private bool isClosing;

	private DocumentOptions activePanel;

	private readonly List<string> tempDirectories = new List<string>();

	private readonly List<string> ExcludedNames = new List<string>();

	/// <summary>
	/// Keyed by the tree node's Name; filled once in the constructor.
	/// </summary>
	private Dictionary<string, string> nodeToolTips = new Dictionary<string, string>();

	private Dictionary<string, object[]> nodeTags = new Dictionary<string, object[]>();

	internal Type SelectedObjectType;

	internal RectangleF PageRectangle = RectangleF.Empty;

	internal RectangleF ImageBounds = RectangleF.Empty;

	internal RectangleF[][] HighlightRectangles;

	internal float[] TextColumnEdges;

	internal ExtractionArea CurrentSelection;

	internal List<OcrWord> TextBlocks;

	internal Image PageImage;

	internal bool MakeImageBackgroundTransparent;

	internal readonly Dictionary<int, List<RectangleF>> PageSelections = new Dictionary<int, List<RectangleF>>();

	internal bool IsEditMode = true;

	internal double[] PageGuides;

	internal List<TableRegion> TableRegions;

	private string documentPath = string.Empty;

	private string startFolder = string.Empty;

	private string documentPassword;

	private bool isPdfFile;

	private float horizontalDpi;

	private float verticalDpi;

	internal PrivateFontCollection fontCollection = new PrivateFontCollection();

	// the embedded font's memory, which fontCollection and AppFont read from until the window is disposed
	private IntPtr fontMemory;

	internal static Font AppFont;

	private ToolWindow MainWindow;

	private List<RectangleF> PrimaryRegions = new List<RectangleF>();

	private List<RectangleF> BlueRegions = new List<RectangleF>();

	private List<RectangleF> HighlightRegions = new List<RectangleF>();

	private bool StopRequested;

	private IContainer components;

	private ToolStrip mainToolStrip;

	private ToolStripSeparator openSeparator;

	private ToolStripButton printButton;

	private ImageList toolImages;

	private ToolStripSeparator printSeparator;

	private ToolStripButton preferencesButton;

	private ToolStripSeparator preferencesSeparator;

	private ToolStripButton openButton;

	private ToolStripButton buyButton;

	private ToolStripSplitButton openSplitButton;

	private ToolStripButton shopButton;

	private StatusStrip statusStrip;

	private ToolStripProgressBar StatusProgressBar;

	private SplitContainer sideBarSplitter;

	private SplitContainer hostSplit;

	/// <summary>
	/// Declared new, so inside this class the name refers to this toolbar button and hides
	/// Form.CancelButton.
	/// </summary>
	private new ToolStripButton CancelButton;

	private ToolStripButton supportButton;

	private ToolStripButton helpButton;

	private ToolStripButton fullScreenButton;

	private ToolStripSeparator fullScreenSeparator;

	private ToolStripStatusLabel statusLabel;

	private ToolStripStatusLabel StatusLabel;

	private TreeView navigationTree;

	private PDFViewerControl pdfViewer;
}
