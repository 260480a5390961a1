/*
 * Builds a fixed-size about dialog from a logo, two text labels, twelve link labels and a close
 * button. Every shown text and control name comes from StringDecoder.Lookup with a numeric key.
 * InitializeComponent creates and lays out the controls and wires each link label's LinkClicked to
 * its own handler. The constructor then appends the running assembly's version to the version
 * label, and makes the window topmost when AppStartup.CustomSettings asks for it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelnoVo.Properties;

internal class AboutForm : Form
{
	private IContainer components;
	private Label labelVersion;
	private Label labelTitle;
	private Button buttonClose;
	private LinkLabel label1;
	private LinkLabel label2;
	private LinkLabel label3;
	private LinkLabel label4;
	private Label label7;
	private LinkLabel label5;
	private LinkLabel label6;
	private LinkLabel label9;
	private LinkLabel label11;
	private LinkLabel label13;
	private LinkLabel label14;
	private Label label12;
	private LinkLabel label8;
	private LinkLabel label10;
	private PictureBox pictureBoxLogo;

	/// <summary>
	/// Each link handler follows this pattern: it passes the string looked up for its own key to
	/// Process.Start. Any exception is caught and only its message is shown, so a failed launch
	/// never escapes the click event.
	/// </summary>
	private void label1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 63620));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 58523));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 61546));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 63710));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 60704));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 61763));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 62452));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label11_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 62911));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label13_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 58350));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label14_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 61063));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 63229));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	private void label10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 60282));
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// The components container is disposed only when disposing is true and it is non-null;
	/// base.Dispose always runs.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public AboutForm()
	{
		InitializeComponent();
		// InitializeComponent must run first, because labelVersion is null before it; this
		// replaces the text set there. The prefix is joined with the version's string form, for
		// example 1.2.0.0.
		labelVersion.Text = StringDecoder.Lookup("", 61017) + Assembly.GetExecutingAssembly().GetName().Version;
		// The null check means TopMost stays false when no custom settings are loaded; it is never
		// switched back off here.
		if (AppStartup.CustomSettings != null && AppStartup.CustomSettings.TopmostWindow)
		{
			base.TopMost = true;
		}
	}

	/// <summary>
	/// The close button's Cancel result is also the form's AcceptButton and CancelButton, so Enter
	/// and Esc both close the dialog. Layout is suspended and the picture box initialization is
	/// held open until every control is added. With Dpi scaling against 144 dpi, the sizes scale
	/// down on a 96 dpi screen; for example, the 486-pixel width becomes about 324.
	/// </summary>
	private void InitializeComponent()
	{
		labelVersion = new Label();
		labelTitle = new Label();
		buttonClose = new Button();
		label10 = new LinkLabel();
		label8 = new LinkLabel();
		label12 = new Label();
		label14 = new LinkLabel();
		label13 = new LinkLabel();
		label11 = new LinkLabel();
		label9 = new LinkLabel();
		label6 = new LinkLabel();
		label5 = new LinkLabel();
		label7 = new Label();
		label4 = new LinkLabel();
		label3 = new LinkLabel();
		label2 = new LinkLabel();
		label1 = new LinkLabel();
		pictureBoxLogo = new PictureBox();
		((ISupportInitialize)pictureBoxLogo).BeginInit();
		SuspendLayout();
		// labelVersion
		labelVersion.AutoSize = true;
		labelVersion.Font = new Font(StringDecoder.Lookup("", 59175), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
		labelVersion.Location = new Point(18, 128);
		labelVersion.Margin = new Padding(4, 0, 4, 0);
		labelVersion.Name = StringDecoder.Lookup("", 62039);
		labelVersion.Size = new Size(217, 21);
		labelVersion.TabIndex = 1;
		labelVersion.Text = StringDecoder.Lookup("", 59597);
		// labelTitle
		labelTitle.AutoSize = true;
		labelTitle.Font = new Font(StringDecoder.Lookup("", 59175), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
		labelTitle.Location = new Point(18, 166);
		labelTitle.Margin = new Padding(4, 0, 4, 0);
		labelTitle.Name = StringDecoder.Lookup("", 61343);
		labelTitle.Size = new Size(346, 21);
		labelTitle.TabIndex = 2;
		labelTitle.Text = StringDecoder.Lookup("", 57682);
		// buttonClose
		buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		buttonClose.DialogResult = DialogResult.Cancel;
		buttonClose.Location = new Point(356, 571);
		buttonClose.Margin = new Padding(4, 5, 4, 5);
		buttonClose.Name = StringDecoder.Lookup("", 60884);
		buttonClose.Size = new Size(112, 35);
		buttonClose.TabIndex = 20;
		buttonClose.Text = StringDecoder.Lookup("", 63170);
		buttonClose.UseVisualStyleBackColor = true;
		// label10
		label10.AutoSize = true;
		label10.Location = new Point(18, 543);
		label10.Margin = new Padding(4, 0, 4, 0);
		label10.Name = StringDecoder.Lookup("", 58340);
		label10.Size = new Size(188, 20);
		label10.TabIndex = 45;
		label10.TabStop = true;
		label10.Text = StringDecoder.Lookup("", 58942);
		label10.LinkClicked += label10_LinkClicked;
		// label8
		label8.AutoSize = true;
		label8.Location = new Point(18, 503);
		label8.Margin = new Padding(4, 0, 4, 0);
		label8.Name = StringDecoder.Lookup("", 57664);
		label8.Size = new Size(129, 20);
		label8.TabIndex = 44;
		label8.TabStop = true;
		label8.Text = StringDecoder.Lookup("", 62860);
		label8.LinkClicked += label8_LinkClicked;
		// label12
		label12.Location = new Point(18, 465);
		label12.Margin = new Padding(4, 0, 4, 0);
		label12.Name = StringDecoder.Lookup("", 58364);
		label12.Size = new Size(448, 35);
		label12.TabIndex = 43;
		label12.Text = StringDecoder.Lookup("", 62651);
		label12.TextAlign = ContentAlignment.TopCenter;
		// label14
		label14.AutoSize = true;
		label14.Location = new Point(274, 426);
		label14.Margin = new Padding(4, 0, 4, 0);
		label14.Name = StringDecoder.Lookup("", 58889);
		label14.Size = new Size(163, 20);
		label14.TabIndex = 42;
		label14.TabStop = true;
		label14.Text = StringDecoder.Lookup("", 57688);
		label14.LinkClicked += label14_LinkClicked;
		// label13
		label13.AutoSize = true;
		label13.Location = new Point(18, 426);
		label13.Margin = new Padding(4, 0, 4, 0);
		label13.Name = StringDecoder.Lookup("", 61602);
		label13.Size = new Size(183, 20);
		label13.TabIndex = 41;
		label13.TabStop = true;
		label13.Text = StringDecoder.Lookup("", 62725);
		label13.LinkClicked += label13_LinkClicked;
		// label11
		label11.AutoSize = true;
		label11.Location = new Point(274, 386);
		label11.Margin = new Padding(4, 0, 4, 0);
		label11.Name = StringDecoder.Lookup("", 60964);
		label11.Size = new Size(138, 20);
		label11.TabIndex = 40;
		label11.TabStop = true;
		label11.Text = StringDecoder.Lookup("", 61255);
		label11.LinkClicked += label11_LinkClicked;
		// label9
		label9.AutoSize = true;
		label9.Location = new Point(274, 346);
		label9.Margin = new Padding(4, 0, 4, 0);
		label9.Name = StringDecoder.Lookup("", 61413);
		label9.Size = new Size(165, 20);
		label9.TabIndex = 39;
		label9.TabStop = true;
		label9.Text = StringDecoder.Lookup("", 61600);
		label9.LinkClicked += label9_LinkClicked;
		// label6
		label6.AutoSize = true;
		label6.Location = new Point(274, 306);
		label6.Margin = new Padding(4, 0, 4, 0);
		label6.Name = StringDecoder.Lookup("", 57959);
		label6.Size = new Size(146, 20);
		label6.TabIndex = 38;
		label6.TabStop = true;
		label6.Text = StringDecoder.Lookup("", 61353);
		label6.LinkClicked += label6_LinkClicked;
		// label5
		label5.AutoSize = true;
		label5.Location = new Point(274, 266);
		label5.Margin = new Padding(4, 0, 4, 0);
		label5.Name = StringDecoder.Lookup("", 59049);
		label5.Size = new Size(170, 20);
		label5.TabIndex = 37;
		label5.TabStop = true;
		label5.Text = StringDecoder.Lookup("", 61918);
		label5.LinkClicked += label5_LinkClicked;
		// label7
		label7.AutoSize = true;
		label7.Location = new Point(16, 218);
		label7.Margin = new Padding(4, 0, 4, 0);
		label7.Name = StringDecoder.Lookup("", 60969);
		label7.Size = new Size(347, 20);
		label7.TabIndex = 36;
		label7.Text = StringDecoder.Lookup("", 63170);
		// label4
		label4.AutoSize = true;
		label4.Location = new Point(18, 386);
		label4.Margin = new Padding(4, 0, 4, 0);
		label4.Name = StringDecoder.Lookup("", 60566);
		label4.Size = new Size(130, 20);
		label4.TabIndex = 35;
		label4.TabStop = true;
		label4.Text = StringDecoder.Lookup("", 63589);
		label4.LinkClicked += label4_LinkClicked;
		// label3
		label3.AutoSize = true;
		label3.Location = new Point(18, 346);
		label3.Margin = new Padding(4, 0, 4, 0);
		label3.Name = StringDecoder.Lookup("", 59664);
		label3.Size = new Size(147, 20);
		label3.TabIndex = 34;
		label3.TabStop = true;
		label3.Text = StringDecoder.Lookup("", 60080);
		label3.LinkClicked += label3_LinkClicked;
		// label2
		label2.AutoSize = true;
		label2.Location = new Point(18, 306);
		label2.Margin = new Padding(4, 0, 4, 0);
		label2.Name = StringDecoder.Lookup("", 60486);
		label2.Size = new Size(149, 20);
		label2.TabIndex = 33;
		label2.TabStop = true;
		label2.Text = StringDecoder.Lookup("", 57842);
		label2.LinkClicked += label2_LinkClicked;
		// label1
		label1.AutoSize = true;
		label1.Location = new Point(18, 266);
		label1.Margin = new Padding(4, 0, 4, 0);
		label1.Name = StringDecoder.Lookup("", 59648);
		label1.Size = new Size(146, 20);
		label1.TabIndex = 32;
		label1.TabStop = true;
		label1.Text = StringDecoder.Lookup("", 60540);
		label1.LinkClicked += label1_LinkClicked;
		// pictureBoxLogo
		pictureBoxLogo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		pictureBoxLogo.BackColor = Color.White;
		pictureBoxLogo.Image = Resources.bqgx;
		pictureBoxLogo.Location = new Point(0, 0);
		pictureBoxLogo.Margin = new Padding(4, 5, 4, 5);
		pictureBoxLogo.Name = StringDecoder.Lookup("", 61999);
		pictureBoxLogo.Size = new Size(486, 111);
		pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage;
		pictureBoxLogo.TabIndex = 46;
		pictureBoxLogo.TabStop = false;
		// AboutForm
		AcceptButton = buttonClose;
		AutoScaleDimensions = new SizeF(144f, 144f);
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = buttonClose;
		ClientSize = new Size(486, 625);
		Controls.Add(pictureBoxLogo);
		Controls.Add(label10);
		Controls.Add(label8);
		Controls.Add(label12);
		Controls.Add(label14);
		Controls.Add(label13);
		Controls.Add(label11);
		Controls.Add(label9);
		Controls.Add(label6);
		Controls.Add(label5);
		Controls.Add(label7);
		Controls.Add(label4);
		Controls.Add(label3);
		Controls.Add(label2);
		Controls.Add(label1);
		Controls.Add(buttonClose);
		Controls.Add(labelTitle);
		Controls.Add(labelVersion);
		Margin = new Padding(4, 5, 4, 5);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringDecoder.Lookup("", 57985);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = StringDecoder.Lookup("", 60599);
		((ISupportInitialize)pictureBoxLogo).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
