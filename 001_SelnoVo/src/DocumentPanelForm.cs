/*
 * Shows one piece of content in a window whose caption and control depend on a kind value. Three
 * kinds share a read-only rich text box. The table kind writes the string to a temp file, passes
 * the path to a ChannelWriter and binds the result to an auto-sized grid, with the raw text on a
 * second tab. The binary kind hands a stream to a ChannelWriter shown by a SheetView, and the web
 * kind renders HTML in a browser with navigation turned off. Disposing the form deletes the temp
 * file, and pressing Escape closes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

internal sealed class DocumentPanelForm : Form
{
	/// <summary>
	/// Set only by the Table branch, so for every other kind it stays null and Dispose skips the
	/// delete.
	/// </summary>
	private string tempFilePath;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private readonly System.ComponentModel.IContainer components = null;
	private Panel panel1;

	internal enum ViewerMessageKind
	{
		Text = 0,
		Table = 1,
		Binary = 2,
		Log = 3,
		Markup = 4,
		Web = 5
	}

	/// <summary>
	/// The content must match the kind: a Stream for Binary and a string for the other five,
	/// otherwise the cast throws InvalidCastException; parameter is read only by the Table branch.
	/// </summary>
	internal DocumentPanelForm(ViewerMessageKind kind, object content, string parameter)
	{
		InitializeComponent();
		SuspendLayout();
		// Each kind sets the window caption, and a value outside the six throws before any control
		// is built.
		switch (kind)
		{
			case ViewerMessageKind.Text:
				Text = "XML";
				break;
			case ViewerMessageKind.Table:
				Text = "Metadata Summary";
				break;
			case ViewerMessageKind.Binary:
				Text = "Diagnostics";
				break;
			case ViewerMessageKind.Log:
				Text = "SVG XML";
				break;
			case ViewerMessageKind.Markup:
				Text = "Text";
				break;
			case ViewerMessageKind.Web:
				Text = "HTML";
				break;
			default:
				throw new ArgumentOutOfRangeException("Invalid argument: {0}", kind, null);
		}
		if ((kind == ViewerMessageKind.Text) || (kind == ViewerMessageKind.Log) || (kind == ViewerMessageKind.Markup))
		{
			var richTextBox1 = new RichTextBox
			{
				ReadOnly = true,
				Dock = DockStyle.Fill,
				Font = MainForm.AppFont ?? new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point),
				BackColor = SystemColors.Info,
				ForeColor = SystemColors.WindowText,
				Text = (string)content
			};
			panel1.Controls.Add(richTextBox1);
		}
		else if (kind == ViewerMessageKind.Table)
		{
			var summaryTabPage = new TabPage("Summary");
			var metadataTabPage = new TabPage("Metadata");
			var tabControl1 = new TabControl
			{
				Dock = DockStyle.Fill,
				TabPages = { summaryTabPage, metadataTabPage }
			};

			var richTextBox1 = new RichTextBox
			{
				ReadOnly = true,
				Dock = DockStyle.Fill,
				Font = MainForm.AppFont ?? new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point),
				BackColor = SystemColors.Info,
				ForeColor = SystemColors.WindowText,
				Text = (string)content
			};

			// The next call takes a file path rather than the string, so the text is written there
			// as UTF-8, and the path is kept for deletion in Dispose.
			tempFilePath = Path.GetTempFileName();

			using (var sw = new StreamWriter(tempFilePath, false, System.Text.Encoding.UTF8))
				sw.Write((string)content);

			var channelWriter = new ChannelWriter();
			channelWriter.avpu(tempFilePath, FileFormat.Auto, parameter);

			var dt = channelWriter.avrk();
			var dataGridView1 = new DataGridView
			{
				BorderStyle = BorderStyle.FixedSingle,
				Dock = DockStyle.Fill,
				RowHeadersVisible = true,
				RowHeadersWidth = 35,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToOrderColumns = false,
				RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing,
				ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
				AllowUserToResizeRows = true,
				AllowUserToResizeColumns = true,
				DataSource = dt
			};
			dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			dataGridView1.DefaultCellStyle.BackColor = SystemColors.Info;
			// After binding, every column and row is resized to fit its text; each cell is
			// measured once into gps[column][row], and that cache serves both the width pass and
			// the height pass.
			dataGridView1.DataBindingComplete += delegate (object sender, DataGridViewBindingCompleteEventArgs e)
			{
				DataGridView dgv = dataGridView1;

				dgv.SuspendLayout();

				var gps = new Size[dataGridView1.Columns.Count][];
				using (var g = Graphics.FromHwnd(dataGridView1.Handle))
				{
					for (var i = 0; i < dataGridView1.Columns.Count; i++)
					{
						dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
						gps[i] = new Size[dataGridView1.Rows.Count];
						for (var j = 0; j < dataGridView1.Rows.Count; j++)
						{
							var ps = dataGridView1[i, j].Value as string;
							var sz = g.MeasureString(ps, dataGridView1.Font, int.MaxValue);
							gps[i][j] = Size.Round(sz);
						}
					}

					for (var i = 0; i < dgv.Columns.Count; i++)
					{
						// The width starts at the header text and grows to the widest cell, plus 4
						// pixels; for example, a 40 px header with 25 px and 60 px cells gives 64.
						var size = (int)g.MeasureString(dgv.Columns[i].HeaderText, dataGridView1.Font, int.MaxValue).Width;
						for (var j = 0; j < dataGridView1.Rows.Count; j++)
						{
							size = Math.Max(gps[i][j].Width, size);
						}
						dataGridView1.Columns[i].Width = size + 4;
					}

					for (var i = 0; i < dataGridView1.Rows.Count; i++)
					{
						// The row height is the tallest cell in that row plus 6 pixels; header
						// text is not counted here.
						var size = 0;
						for (var j = 0; j < dataGridView1.Columns.Count; j++)
						{
							size = Math.Max(gps[j][i].Height, size);
						}
						dataGridView1.Rows[i].Height = size + 6;
					}
				}

				dgv.ResumeLayout();
			};
			// Draws a 1-based row number right-aligned in the row header with a 5 px right margin,
			// so row index 0 shows "1".
			dataGridView1.RowPostPaint += delegate (object sender, DataGridViewRowPostPaintEventArgs e)
			{
				var dgv = (DataGridView)sender;
				var s = (e.RowIndex + 1).ToString();
				var sf = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
				var rec = new Rectangle
					(e.RowBounds.Left, e.RowBounds.Top, dgv.RowHeadersWidth - 5, e.RowBounds.Height);
				e.Graphics.DrawString(s, dgv.DefaultCellStyle.Font, SystemBrushes.ControlText, rec, sf);
			};

			panel1.Controls.Add(tabControl1);

			summaryTabPage.Controls.Add(dataGridView1);
			metadataTabPage.Controls.Add(richTextBox1);
		}
		else if (kind == ViewerMessageKind.Binary)
		{
			// The ChannelWriter fed from the stream is handed to the SheetView through bvtv.
			var dataTable = new ChannelWriter();
			dataTable.avpv((System.IO.Stream)content);
			var sheetView = new SheetView
			{
				BorderStyle = BorderStyle.FixedSingle,
				Dock = DockStyle.Fill,
				bvtv = dataTable,
				BackColor = SystemColors.Info
			};
			panel1.Controls.Add(sheetView);
		}
		else if (kind == ViewerMessageKind.Web)
		{
			var wb = new WebBrowser
			{
				Dock = DockStyle.Fill,
				AllowNavigation = false,
				AllowWebBrowserDrop = false,
				IsWebBrowserContextMenuEnabled = false,
				WebBrowserShortcutsEnabled = false,
				DocumentText = (string)content
			};
			panel1.Controls.Add(wb);
		}
		// Pairs with the SuspendLayout call before the switch, so all added controls are laid out
		// once.
		ResumeLayout();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
				components.Dispose();
			// Errors while deleting are swallowed so that disposal still reaches base.Dispose.
			if (tempFilePath != null)
				try
				{
					File.Delete(tempFilePath);
				}
				catch
				{}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		panel1 = new Panel();
		SuspendLayout();
		// 
		// panel1
		// 
		panel1.Dock = DockStyle.Fill;
		panel1.Location = new Point(6, 6);
		panel1.Margin = new Padding(4, 5, 4, 5);
		panel1.Name = "panel1";
		panel1.Size = new Size(1034, 383);
		panel1.TabIndex = 0;
		// 
		// DocumentPanelForm
		// 
		AutoScaleDimensions = new SizeF(144F, 144F);
		AutoScaleMode = AutoScaleMode.Dpi;
		ClientSize = new Size(1046, 395);
		Controls.Add(panel1);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Margin = new Padding(4, 5, 4, 5);
		MinimizeBox = false;
		Name = "bd";
		Padding = new Padding(6);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Object Viewer";
		ResumeLayout(false);
	}
	#endregion

	protected override bool ProcessKeyPreview(ref Message m)
	{
		// 0x100 is WM_KEYDOWN and 27 is the Escape key code, so Escape closes the form and
		// returning true marks the key as handled.
		if (m.Msg == 0x100 && m.WParam.ToInt32() == 27)
		{
			Close();
			return true;
		}
		return base.ProcessKeyPreview(ref m);
	}
}
