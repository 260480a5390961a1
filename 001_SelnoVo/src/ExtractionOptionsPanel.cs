using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;

using Bytescout.PDFExtractor;

#nullable enable
#pragma warning disable 219
#pragma warning disable 414

internal sealed class ExtractionOptionsPanel: UserControl, IExportPanel, ElementBase
{
	readonly ToolTip toolTipP = new ToolTip();

	private readonly MainForm _mf;

	Button button1;
	Panel panel1;
   Button btnExtract;
   Label label1;
   NumericUpDown numericUpDownLastPage;
   NumericUpDown numericUpDownFirstPage;
   RadioButton radioButtonPageRange;
   RadioButton radioButtonPageAll;
   ToolTip toolTip;
   LinkLabel lnkCodeSamples;
   IContainer components;
   PageRenderer2 _extractor;
   ContextMenuStrip DummyMenu;
   ToolStripMenuItem dummyToolStripMenuItem1;
   ToolStripSeparator aboutSeparatorTsItem;
   ToolStripMenuItem aboutToolStripMenuItem;
   ToolStripMenuItem showToolStripMenuItem;
   ToolStripMenuItem hideToolStripMenuItem;
   Label label2;
   ComboBox comboBoxResolution;
   Label label3;
   ComboBox comboBoxImageFormat;
   Label label4;
   Label label5;
   NumericUpDown numericUpDownQuality;
   ProgressBar progressBar;

	private bool _busy;
	private bool _passwordAsked;

	public ExtractionOptionsPanel(MainForm mf)
	{
		this._mf = mf;
		mf.DocumentChanged += MfonOnPasswordChange;

		_extractor = CreateImageExtractor();

		LoadDocument(ExportSettings.ImageExtractorSettings);

		InitializeComponent();

		radioButtonPageAll.Checked = ExportSettings.ExtractImagesFromAllPages;
		radioButtonPageRange.Checked = !ExportSettings.ExtractImagesFromAllPages;
		numericUpDownFirstPage.Maximum = _mf.IsDocumentLoaded ? _mf.PageCount : 1;
		numericUpDownFirstPage.Value = 1;
		numericUpDownFirstPage.Enabled = radioButtonPageRange.Checked;
		numericUpDownLastPage.Maximum = _mf.IsDocumentLoaded ? _mf.PageCount : 1;
		numericUpDownLastPage.Value = _mf.IsDocumentLoaded ? _mf.PageCount : 1;
		numericUpDownLastPage.Enabled = radioButtonPageRange.Checked;
      panel1.BackColor = this._mf.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			SaveState();

			_extractor.ParsingError -= OnJobWarning;
			_extractor.ProgressChanged -= OnFileProcessing;
			_extractor.Dispose();

			_mf.DocumentChanged -= MfonOnPasswordChange;
			components?.Dispose();
		}

		base.Dispose(disposing);
	}

   void ApplyExtractorSettings()
   {
      comboBoxResolution.Text = _extractor.RenderingResolution.ToString(CultureInfo.InvariantCulture);
      comboBoxImageFormat.SelectedIndex = (int)_extractor.ImageFormat;
      numericUpDownQuality.Value = _extractor.JPEGQuality;

      numericUpDownQuality.Enabled = _extractor.ImageFormat == EmbeddedImageFormat.JPEG;
   }

   protected override void OnVisibleChanged(EventArgs e)
   {
      if (this.Visible)
         ApplyExtractorSettings();

      base.OnVisibleChanged(e);
   }

   private void MfonOnPasswordChange(object? sender, EventArgs e)
	{
		if (_mf.IsDocumentLoaded)
		{
			numericUpDownFirstPage.Maximum = _mf.PageCount;
			numericUpDownFirstPage.Value = 1;
			numericUpDownLastPage.Maximum = _mf.PageCount;
			numericUpDownLastPage.Value = _mf.PageCount;
		}
		else
		{
			numericUpDownFirstPage.Maximum = 1;
			numericUpDownFirstPage.Value = 1;
			numericUpDownLastPage.Maximum = 1;
			numericUpDownLastPage.Value = 1;
		}

		panel1.BackColor = _mf.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
	}

   private void comboBoxResolution_SelectedIndexChanged(object? sender, EventArgs e)
   {
      if (int.TryParse(comboBoxResolution.Text, out int resolution))
         _extractor.RenderingResolution = resolution;
   }

   private void comboBoxResolution_TextChanged(object? sender, EventArgs e)
   {
      if (int.TryParse(comboBoxResolution.Text, out int resolution))
         _extractor.RenderingResolution = resolution;
   }

   private void comboBoxImageFormat_SelectedIndexChanged(object? sender, EventArgs e)
   {
      _extractor.ImageFormat = (EmbeddedImageFormat)comboBoxImageFormat.SelectedIndex;
      numericUpDownQuality.Enabled = _extractor.ImageFormat == EmbeddedImageFormat.JPEG;
   }

   private void numericUpDownQuality_ValueChanged(object? sender, EventArgs e)
   {
      _extractor.JPEGQuality = (int)numericUpDownQuality.Value;
   }

   private void checkboxPageRageChanged(object? sender, EventArgs e)
	{
		radioButtonPageAll.Checked = false;
      radioButtonPageRange.Checked = true;
		numericUpDownFirstPage.Enabled = true;
		numericUpDownLastPage.Enabled = true;
		ExportSettings.ExtractImagesFromAllPages = false;
	}

	private void checkboxAllPageChanged(object? sender, EventArgs e)
	{
		radioButtonPageAll.Checked = true;
      radioButtonPageRange.Checked = false;
		numericUpDownFirstPage.Enabled = false;
		numericUpDownLastPage.Enabled = false;
		ExportSettings.ExtractImagesFromAllPages = true;
	}

	private void firstPageValueChanged(object? sender, EventArgs e)
	{
		ExportSettings.ExtractImagesFirstPage = (int)numericUpDownFirstPage.Value - 1;
	}

	private void lastPageValueChanged(object? sender, EventArgs e)
	{
		ExportSettings.ExtractImagesLastPage = (int)numericUpDownLastPage.Value - 1;
	}

	private void button1_Click(object? sender, EventArgs e)
	{
		if (!_mf.IsDocumentLoaded)
		{
			if (MessageBox.Show(Strings.A2430ac2034d748b187cf8bc25880eaf4, AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				_mf.OnOpenClick(this, EventArgs.Empty);
			}

			return;
		}

		if (!PathValidator.ita(_mf.DocumentPath))
		{
			MessageBox.Show(Strings.Ae559ada76c4b43c2b81523ed95ea4c12, AccessibleDescription);
			return;
		}

		SaveFileDialog saveFileDialog = new SaveFileDialog
		{
			Title = Strings.A2e472cc91fcb4540b3f841e8311d5185,
			Filter = Strings.A4d1cd024468042c598fb65a1dfa99789,
			DefaultExt = Strings.A5e43fc77b07f4fd69fcc0b2a044e2067,
			FileName = Path.GetFileNameWithoutExtension(_mf.DocumentPath) + Strings.Ac7d24b93c90944fea749108d062dc380,
			InitialDirectory = AppStartup.MainConfig.LastSaveFolder,
		};

		if (saveFileDialog.ShowDialog() != DialogResult.OK)
			return;

		AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

		_mf.Cursor = Cursors.WaitCursor;
		_passwordAsked = false;
		_mf.SetStatusText(Strings.A9e4acfad448643419c88c696dcc9cc2a);
		Stopwatch wat = Stopwatch.StartNew();

		try
		{

			button1.Text = Strings.A956c883fb77a411798462684177d1470;
			button1.Focus();

			progressBar.Visible = true;

			btnExtract.Enabled = false;

			_extractor.ProgressChanged += OnFileProcessing;
			_extractor.ParsingError += OnJobWarning;

			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				_extractor.DebugMode = false;
			}

			_extractor.Password = _mf.DocumentPassword;
			_extractor.LoadDocumentFromFile(_mf.DocumentPath);

			if (ExportSettings.ExtractImagesFromAllPages)
			{
				_extractor.ExtractImagesAsZip(saveFileDialog.FileName, _mf.CurrentPageIndex);
			}
			else
			{
				_extractor.ExtractImagesAsZip(saveFileDialog.FileName,
					ExportSettings.ExtractImagesFirstPage, ExportSettings.ExtractImagesLastPage);
			}

         _mf.SetStatusText(string.Format(Strings.Ac6bfd482c19042de8f130923afad30d3, wat.Elapsed.TotalSeconds));
			if (AppStartup.MainConfig.OpenOutputFile)
				Process.Start(saveFileDialog.FileName);

			if (AppStartup.MainConfig.OpenOutputFolder)
				Process.Start(AppStartup.MainConfig.LastSaveFolder);
		}
		catch (OperationCancelledException)
		{
			_mf.SetStatusText(Strings.A76da8c440a5a4fe8906d698142c562b7);
              toolTipP.Show(Strings.A76da8c440a5a4fe8906d698142c562b7, _mf, _mf.PointToClient(Control.MousePosition), 6000);
          }
		catch (EncryptedDocumentException)
		{
			_mf.SetStatusText(Strings.A6616f5d62fdd42eaa1c6257b24a973c8);
			MessageBox.Show(Strings.Af4f6198eb57445e6a6ff130f5bcc65f4, AccessibleDescription);
		}
		catch (Exception ex)
		{
			_mf.SetStatusText(Strings.A6616f5d62fdd42eaa1c6257b24a973c8);
			MessageBox.Show(ex.Message, AccessibleDescription);
		}
		finally
		{
			_mf.Cursor = Cursors.Default;
			button1.Text = Strings.A217104915de94103b4e993a14bc3d93d;

			progressBar.Visible = false;

			btnExtract.Enabled = true;

			_busy = false;
		}
	}

	private void btnExtractCancel_Click(object? sender, EventArgs e)
	{
		if (button1.Text == Strings.A956c883fb77a411798462684177d1470)
		{
			_busy = true;
		}
		else
		{
         this.FindForm()?.Close();
      }
	}

   private void OnFileProcessing(object? sender, ProgressStage stage, double progress, ref bool abort)
   {
      progressBar.Value = (int)Math.Round(progress, MidpointRounding.AwayFromZero);
      progressBar.Refresh();
      Application.DoEvents();

      if (_busy) abort = true;
   }

   private void OnJobWarning(object? sender, string message, ref bool specfont)
   {
      if (!_passwordAsked)
      {
         _passwordAsked = true;
         message = "Get special font?";
         specfont = (MessageBox.Show(message, Assembly.GetExecutingAssembly().GetName().Name,
            MessageBoxButtons.OKCancel) != DialogResult.OK);
      }
      else
      {
         specfont = false;
      }
   }

   private void OnLinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
   {
      try
      {
         Process.Start(Strings.Af9b8fe55a4464ad381f00fc32c6d5dbf);
      }
      catch (Exception error)
      {
         MessageBox.Show(error.Message);
      }
   }

	public string BuildSummary(bool askFileName, bool askInputFile, bool callerIsDesignForm)
	{
		return _extractor.CreateProfile(Strings.A9e4acfad448643419c88c696dcc9cc2a, askFileName, askInputFile, callerIsDesignForm);
	}

	public UserControl AsUserControl()
	{
		return this;
	}

	public void SaveState()
	{
		ExportSettings.ImageExtractorSettings = BuildSummary(false, false, true);
	}

   public bool CanCloseHost
   {
      get { return true; }
   }

   private PageRenderer2 CreateImageExtractor()
   {
      PageRenderer2 extractor = new PageRenderer2(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel) { Password = _mf.DocumentPassword };

      extractor.ProgressChanged += OnFileProcessing;
      extractor.ParsingError += OnJobWarning;
      extractor.PageDataCaching = ExtractionMode.Default;

      extractor.RenderingResolution = 150;
      extractor.JPEGQuality = 80;

      return extractor;
   }

   public void LoadDocument(string settings)
	{
		if (!string.IsNullOrEmpty(settings))
		{
			_extractor?.LoadAndApplyProfiles(settings);
		}
	}

	public object GetExtractor()
	{
		return _extractor;
	}

	public void ResetExtractor()
	{
		if (_extractor != null)
		{
			_extractor.ProgressChanged -= OnFileProcessing;
			_extractor.ParsingError -= OnJobWarning;
			_extractor.Dispose();
		}

		_extractor = CreateImageExtractor();

		ExportSettings.ImageExtractorSettings = BuildSummary(false, false, true);
	}

   ///// <summary>
   ///// Required method for Designer support - do not modify
   ///// the contents of this method with the code editor.
   ///// </summary>
   void InitializeComponent()
   {
      components = new Container();
      btnExtract = new Button();
      panel1 = new Panel();
      button1 = new Button();
      label1 = new Label();
      numericUpDownLastPage = new NumericUpDown();
      numericUpDownFirstPage = new NumericUpDown();
      radioButtonPageRange = new RadioButton();
      radioButtonPageAll = new RadioButton();
      toolTip = new ToolTip(components);
      comboBoxResolution = new ComboBox();
      comboBoxImageFormat = new ComboBox();
      numericUpDownQuality = new NumericUpDown();
      DummyMenu = new ContextMenuStrip(components);
      dummyToolStripMenuItem1 = new ToolStripMenuItem();
      aboutSeparatorTsItem = new ToolStripSeparator();
      aboutToolStripMenuItem = new ToolStripMenuItem();
      showToolStripMenuItem = new ToolStripMenuItem();
      hideToolStripMenuItem = new ToolStripMenuItem();
      lnkCodeSamples = new LinkLabel();
      label2 = new Label();
      label3 = new Label();
      label4 = new Label();
      label5 = new Label();
      progressBar = new ProgressBar();
      panel1.SuspendLayout();
      ((ISupportInitialize)numericUpDownLastPage).BeginInit();
      ((ISupportInitialize)numericUpDownFirstPage).BeginInit();
      ((ISupportInitialize)numericUpDownQuality).BeginInit();
      DummyMenu.SuspendLayout();
      SuspendLayout();

      // 
      // btnExtract
      // 
      btnExtract.Dock = DockStyle.Fill;
      btnExtract.Location = new System.Drawing.Point(3, 3);
      btnExtract.Margin = new Padding(4, 5, 4, 5);
      btnExtract.Name = "btnExtract";
      btnExtract.Size = new System.Drawing.Size(159, 36);
      btnExtract.TabIndex = 0;
      btnExtract.Text = Strings.A217104915de94103b4e993a14bc3d93d;
      toolTip.SetToolTip(btnExtract, Strings.Ade4bf614761e4739afa97c906f26f212);
      btnExtract.UseVisualStyleBackColor = true;
      btnExtract.Click += new EventHandler(button1_Click);

      // 
      // panel1
      // 
      panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      panel1.BackColor = Color.LimeGreen;
      panel1.Controls.Add(btnExtract);
      panel1.Location = new System.Drawing.Point(334, 288);
      panel1.Margin = new Padding(4, 5, 4, 5);
      panel1.Name = "panel1";
      panel1.Padding = new Padding(3, 3, 3, 3);
      panel1.Size = new System.Drawing.Size(165, 42);
      panel1.TabIndex = 5;

      // 
      // button1
      // 
      button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      button1.Location = new System.Drawing.Point(508, 291);
      button1.Margin = new Padding(4, 5, 4, 5);
      button1.Name = "button1";
      button1.Size = new System.Drawing.Size(112, 35);
      button1.TabIndex = 6;
      button1.Text = Strings.A7c8206217d9549dca32101d0305b2eb6;
      toolTip.SetToolTip(button1, Strings.A76fcc4274d01469daab9a03c649bb316);
      button1.UseVisualStyleBackColor = true;
      button1.Click += new EventHandler(btnExtractCancel_Click);

      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(315, 197);
      label1.Margin = new Padding(4, 0, 4, 0);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(23, 20);
      label1.TabIndex = 5;
      label1.Text = Strings.A06991e29be844fceb433474102ef93a6;

      // 
      // numericUpDownLastPage
      // 
      numericUpDownLastPage.Location = new System.Drawing.Point(348, 194);
      numericUpDownLastPage.Margin = new Padding(4, 5, 4, 5);
      numericUpDownLastPage.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownLastPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownLastPage.Name = "numericUpDownLastPage";
      numericUpDownLastPage.Size = new System.Drawing.Size(66, 26);
      numericUpDownLastPage.TabIndex = 4;
      toolTip.SetToolTip(numericUpDownLastPage, Strings.Ac662d2c4bfc34f7a80d686a3c7cbc10a);
      numericUpDownLastPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownLastPage.ValueChanged += new EventHandler(lastPageValueChanged);

      // 
      // numericUpDownFirstPage
      // 
      numericUpDownFirstPage.Location = new System.Drawing.Point(240, 194);
      numericUpDownFirstPage.Margin = new Padding(4, 5, 4, 5);
      numericUpDownFirstPage.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownFirstPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownFirstPage.Name = "numericUpDownFirstPage";
      numericUpDownFirstPage.Size = new System.Drawing.Size(66, 26);
      numericUpDownFirstPage.TabIndex = 3;
      toolTip.SetToolTip(numericUpDownFirstPage, Strings.A7e1cab402e084e6bab0f1319a15da5fe);
      numericUpDownFirstPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
      numericUpDownFirstPage.ValueChanged += new EventHandler(firstPageValueChanged);

      // 
      // radioButtonPageRange
      // 
      radioButtonPageRange.AutoCheck = false;
      radioButtonPageRange.AutoSize = true;
      radioButtonPageRange.Location = new System.Drawing.Point(16, 194);
      radioButtonPageRange.Margin = new Padding(4, 5, 4, 5);
      radioButtonPageRange.Name = "radioButtonPageRange";
      radioButtonPageRange.Size = new System.Drawing.Size(212, 24);
      radioButtonPageRange.TabIndex = 3;
      radioButtonPageRange.TabStop = true;
      radioButtonPageRange.Text = Strings.A4b8d7c0e937540c1976fac69b51a5512;
      toolTip.SetToolTip(radioButtonPageRange, Strings.A3c6295b394d948b6baba820eb248bdde);
      radioButtonPageRange.UseVisualStyleBackColor = true;
      radioButtonPageRange.Click += new EventHandler(checkboxPageRageChanged);

      // 
      // radioButtonPageAll
      // 
      radioButtonPageAll.AutoCheck = false;
      radioButtonPageAll.AutoSize = true;
      radioButtonPageAll.Location = new System.Drawing.Point(16, 158);
      radioButtonPageAll.Margin = new Padding(4, 5, 4, 5);
      radioButtonPageAll.Name = "radioButtonPageAll";
      radioButtonPageAll.Size = new System.Drawing.Size(185, 24);
      radioButtonPageAll.TabIndex = 2;
      radioButtonPageAll.TabStop = true;
      radioButtonPageAll.Text = Strings.A1dd08b3db2a840b1b4ac0bd0b047af99;
      toolTip.SetToolTip(radioButtonPageAll, Strings.Ab7f0b6174f524aa9b0f78b75a39892db);
      radioButtonPageAll.UseVisualStyleBackColor = true;
      radioButtonPageAll.Click += new EventHandler(checkboxAllPageChanged);

      // 
      // comboBoxResolution
      // 
      comboBoxResolution.FormattingEnabled = true;
      comboBoxResolution.Items.AddRange(new object[] { Strings.A918dd54ed72943d5a177c605553d2721, Strings.A4782a602eb8a46a3b127101dc89c22e0, Strings.Ac91c99a931f24f4b9e517955fb817f33, Strings.Ae0646ba5690e451989af73de9fb6802b, Strings.Ad2269259e7894b618e1f3990b2afbe41, Strings.Adddba37b17e042c5b4a37410e332fee5, Strings.Af7e2320f58684345ad35a766d8cdd131, Strings.Ac361e42614de4aaf9ecf2aa24404529a });
      comboBoxResolution.Location = new System.Drawing.Point(194, 12);
      comboBoxResolution.Margin = new Padding(4, 5, 4, 5);
      comboBoxResolution.Name = "comboBoxResolution";
      comboBoxResolution.Size = new System.Drawing.Size(133, 28);
      comboBoxResolution.TabIndex = 0;
      toolTip.SetToolTip(comboBoxResolution, Strings.Ae5089f814eb349a48251ffa9cfa4267e);
      comboBoxResolution.SelectedIndexChanged += new EventHandler(comboBoxResolution_SelectedIndexChanged);
      comboBoxResolution.TextChanged += new EventHandler(comboBoxResolution_TextChanged);

      // 
      // comboBoxImageFormat
      // 
      comboBoxImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxImageFormat.FormattingEnabled = true;
      comboBoxImageFormat.Items.AddRange(new object[] { Strings.Aa7f51c16b8274ebf814e92804ca11091, Strings.Ab80fb86375d04e1693de6b68aec988bf });
      comboBoxImageFormat.Location = new System.Drawing.Point(194, 55);
      comboBoxImageFormat.Margin = new Padding(4, 5, 4, 5);
      comboBoxImageFormat.Name = "comboBoxImageFormat";
      comboBoxImageFormat.Size = new System.Drawing.Size(133, 28);
      comboBoxImageFormat.TabIndex = 1;
      toolTip.SetToolTip(comboBoxImageFormat, Strings.A6efe8e0c1a2f4bb9a7b473d5c82a7c23);
      comboBoxImageFormat.SelectedIndexChanged += new EventHandler(comboBoxImageFormat_SelectedIndexChanged);

      // 
      // numericUpDownQuality
      // 
      numericUpDownQuality.Location = new System.Drawing.Point(194, 97);
      numericUpDownQuality.Margin = new Padding(4, 5, 4, 5);
      numericUpDownQuality.Name = "numericUpDownQuality";
      numericUpDownQuality.Size = new System.Drawing.Size(72, 26);
      numericUpDownQuality.TabIndex = 2;
      toolTip.SetToolTip(numericUpDownQuality, Strings.A9a54bd4db95c46b4bf25777347e024fb);
      numericUpDownQuality.ValueChanged += new EventHandler(numericUpDownQuality_ValueChanged);

      // 
      // DummyMenu
      // 
      DummyMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
      DummyMenu.Items.AddRange(new ToolStripItem[] { dummyToolStripMenuItem1, aboutSeparatorTsItem, aboutToolStripMenuItem, showToolStripMenuItem, hideToolStripMenuItem });
      DummyMenu.Name = "DummyMenu";
      DummyMenu.Size = new System.Drawing.Size(236, 138);

      // 
      // dummyToolStripMenuItem1
      // 
      dummyToolStripMenuItem1.Enabled = false;
      dummyToolStripMenuItem1.Name = "dummyToolStripMenuItem1";
      dummyToolStripMenuItem1.Size = new System.Drawing.Size(235, 32);
      dummyToolStripMenuItem1.Text = Strings.Af2c7e7c83a93479d95c7c44b75d1417d;

      // 
      // aboutSeparatorTsItem
      // 
      aboutSeparatorTsItem.Name = "aboutSeparatorTsItem";
      aboutSeparatorTsItem.Size = new System.Drawing.Size(232, 6);

      // 
      // aboutToolStripMenuItem
      // 
      aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      aboutToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      aboutToolStripMenuItem.Text = Strings.A2b53c84511d14a828ca553ac44399b91;

      // 
      // showToolStripMenuItem
      // 
      showToolStripMenuItem.Name = "showToolStripMenuItem";
      showToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      showToolStripMenuItem.Text = Strings.A64cc62250b7d41f888e1edfff090c89c;

      // 
      // hideToolStripMenuItem
      // 
      hideToolStripMenuItem.Name = "hideToolStripMenuItem";
      hideToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      hideToolStripMenuItem.Text = Strings.A2f4ce16b36a94cc7ac6048fcd4d7290a;

      // 
      // lnkCodeSamples
      // 
      lnkCodeSamples.BackColor = Color.DarkGray;
      lnkCodeSamples.Dock = DockStyle.Bottom;
      lnkCodeSamples.ForeColor = Color.White;
      lnkCodeSamples.LinkArea = new LinkArea(66, 10);
      lnkCodeSamples.Location = new System.Drawing.Point(0, 340);
      lnkCodeSamples.Margin = new Padding(4, 0, 4, 0);
      lnkCodeSamples.Name = "lnkCodeSamples";
      lnkCodeSamples.Padding = new Padding(8, 0, 0, 0);
      lnkCodeSamples.Size = new System.Drawing.Size(628, 29);
      lnkCodeSamples.TabIndex = 36;
      lnkCodeSamples.TabStop = true;
      lnkCodeSamples.Text = Strings.Ae6854a7a98ad47c38dfd91b1426a4a99;
      lnkCodeSamples.TextAlign = ContentAlignment.MiddleLeft;
      lnkCodeSamples.UseCompatibleTextRendering = true;
      lnkCodeSamples.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);

      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(12, 17);
      label2.Margin = new Padding(4, 0, 4, 0);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(156, 20);
      label2.TabIndex = 38;
      label2.Text = Strings.A8f0aeedf26274570b49ccfbda0afb354;

      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(12, 60);
      label3.Margin = new Padding(4, 0, 4, 0);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(175, 20);
      label3.TabIndex = 40;
      label3.Text = Strings.A947c2f9a84de40708c9257a962f40ba4;

      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(274, 100);
      label4.Margin = new Padding(4, 0, 4, 0);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(248, 20);
      label4.TabIndex = 43;
      label4.Text = Strings.A7597e0170de849f59a21a57e41399f88;

      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(12, 100);
      label5.Margin = new Padding(4, 0, 4, 0);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(122, 20);
      label5.TabIndex = 42;
      label5.Text = Strings.A73f4661036cb461c840c2ec06034b1da;

      // 
      // progressBar
      // 
      progressBar.Dock = DockStyle.Bottom;
      progressBar.Location = new System.Drawing.Point(0, 334);
      progressBar.Margin = new Padding(4, 5, 4, 5);
      progressBar.Name = "progressBar";
      progressBar.Size = new System.Drawing.Size(628, 6);
      progressBar.Step = 1;
      progressBar.TabIndex = 44;
      progressBar.Visible = false;

      // 
      // ExtractImages
      // 
      AccessibleDescription = Strings.A177f468fe7ec4aa3a2f2c101e70bac7d;
      AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(progressBar);
      Controls.Add(label4);
      Controls.Add(label5);
      Controls.Add(numericUpDownQuality);
      Controls.Add(label3);
      Controls.Add(comboBoxImageFormat);
      Controls.Add(label2);
      Controls.Add(comboBoxResolution);
      Controls.Add(lnkCodeSamples);
      Controls.Add(numericUpDownFirstPage);
      Controls.Add(label1);
      Controls.Add(numericUpDownLastPage);
      Controls.Add(radioButtonPageRange);
      Controls.Add(radioButtonPageAll);
      Controls.Add(button1);
      Controls.Add(panel1);
      Margin = new Padding(4, 5, 4, 5);
      MinimumSize = new System.Drawing.Size(628, 369);
      Name = "ExtractImages";
      Size = new System.Drawing.Size(628, 369);
      panel1.ResumeLayout(false);
      ((ISupportInitialize)numericUpDownLastPage).EndInit();
      ((ISupportInitialize)numericUpDownFirstPage).EndInit();
      ((ISupportInitialize)numericUpDownQuality).EndInit();
      DummyMenu.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
   }
}
