/*
 * Shows the page count, first-page size and metadata of the PDF loaded in the main form as
 * read-only text. QueryDocumentInfo opens the file with the main form's password through an
 * InfoExtractor and joins resource labels with the values it reads. It runs once from the
 * constructor and again on every DocumentChanged event from the main form, and Dispose
 * unsubscribes from that event.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	public class PropertiesUtilityDocumentInfo : UserControl
	{
		private readonly MainForm _mainForm;
		private System.ComponentModel.IContainer components;
		private TextBox textBox_docInfo;
		private Button button_HelpForm;
		private Label label1;

		public PropertiesUtilityDocumentInfo(MainForm mainForm)
		{
			_mainForm = mainForm;
			this.InitializeComponent();
			QueryDocumentInfo();
			_mainForm.DocumentChanged += mainForm_DocumentChanged;
		}

		private void mainForm_DocumentChanged(object sender, EventArgs e)
		{
			QueryDocumentInfo();
		}

		private void QueryDocumentInfo()
		{
			if(_mainForm.IsDocumentLoaded)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					using(InfoExtractor infoExtractor = new InfoExtractor(Resources.Document_Key, Resources.DocumentInfo_RegCode))
					{
						infoExtractor.Password = _mainForm.Password;
						infoExtractor.LoadDocumentFromFile(_mainForm.PDFFile);

						StringBuilder sb = new StringBuilder();
						sb.Append(Resources.Text_PageCount);
						sb.AppendLine(infoExtractor.GetPageCount().ToString(CultureInfo.InvariantCulture));
						// Only page 0 is measured, so documents with mixed page sizes report the
						// first page's width and height.
						sb.AppendLine(string.Format(Resources.Text_PageSize, infoExtractor.GetPageRect_Width(0), infoExtractor.GetPageRect_Height(0)));
						sb.AppendLine();

						sb.Append(Resources.Text_Title); sb.AppendLine(infoExtractor.Title);
						sb.Append(Resources.Text_Subject); sb.AppendLine(infoExtractor.Subject);
						sb.Append(Resources.Text_Author); sb.AppendLine(infoExtractor.Author);
						sb.Append(Resources.Text_Creator); sb.AppendLine(infoExtractor.Creator);
						sb.Append(Resources.Text_Producer); sb.AppendLine(infoExtractor.Producer);
						sb.Append(Resources.Text_CreationDate); sb.AppendLine(infoExtractor.CreationDate);
						sb.Append(Resources.Text_Keywords); sb.AppendLine(infoExtractor.Keywords);
						sb.Append(Resources.Text_Bookmarks); sb.AppendLine(infoExtractor.Bookmarks);
						// Encrypted is a bool, so this line reads "True" or "False".
						sb.Append(Resources.Text_Secured); sb.AppendLine(infoExtractor.Encrypted.ToString());

						textBox_docInfo.Text = sb.ToString();
					}
				}
				catch (Exception ex)
				{
					// On failure the message box appears and the text box keeps whatever it showed
					// before.
					MessageBox.Show(ex.Message, AccessibleDescription);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			else
			{
				textBox_docInfo.Text = Resources.Text_NoFileIsLoaded;
			}
		}

		private void button_HelpForm_Click(object sender, EventArgs e)
		{
			Form form = this.FindForm();
			if (form != null)
			{
				form.Close();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unsubscribing stops the main form from keeping this control alive and calling
				// into it after disposal.
				_mainForm.DocumentChanged -= mainForm_DocumentChanged;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.textBox_docInfo = new TextBox();
			this.button_HelpForm = new Button();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// textBox_HelpForm
			// 
			this.textBox_docInfo.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.textBox_docInfo.BackColor = SystemColors.Control;
			this.textBox_docInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_docInfo.Location = new System.Drawing.Point(8, 8);
			this.textBox_docInfo.Multiline = true;
			this.textBox_docInfo.Name = "textBox_HelpForm";
			this.textBox_docInfo.ReadOnly = true;
			this.textBox_docInfo.Size = new System.Drawing.Size(362, 273);
			this.textBox_docInfo.TabIndex = 1;
			// 
			// button_HelpForm
			// 
			this.button_HelpForm.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.button_HelpForm.Location = new System.Drawing.Point(295, 287);
			this.button_HelpForm.Name = "button_HelpForm";
			this.button_HelpForm.Size = new System.Drawing.Size(75, 23);
			this.button_HelpForm.TabIndex = 31;
			this.button_HelpForm.Text = "Close";
			this.button_HelpForm.UseVisualStyleBackColor = true;
			this.button_HelpForm.Click += new System.EventHandler(this.button_HelpForm_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.label1.BackColor = Color.DarkGray;
			this.label1.ForeColor = Color.White;
			this.label1.Location = new System.Drawing.Point(0, 318);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.label1.Size = new System.Drawing.Size(378, 23);
			this.label1.TabIndex = 40;
			this.label1.Text = "Document Information";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PropertiesUtilityDocumentInfo
			// 
			this.AccessibleDescription = "Document Information";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_HelpForm);
			this.Controls.Add(this.textBox_docInfo);
			this.MinimumSize = new System.Drawing.Size(378, 341);
			this.Name = "PropertiesUtilityDocumentInfo";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(378, 341);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
