// The small settings dialog that a panel opens with itself as owner (the CSV, spreadsheet and JSON panels name it
// PropertiesExtractTextAsCSV_imagePreprocessing, DialogOCRSettings and FormJSONViewer). It edits the one setting that
// the panel has no control for: how much of a cell's width must lie inside a column for the cell to belong to it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelnoVo
{
	internal class DialogOCRSettings : Form
	{
		private readonly IPropertiesControl owner;
		private readonly NumericUpDown percents = new NumericUpDown { Minimum = 0, Maximum = 100, Location = new Point(250, 12), Width = 60 };

		public DialogOCRSettings(IPropertiesControl owner)
		{
			this.owner = owner;
			Text = "Table settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 80);
			percents.Value = Math.Max(0, Math.Min(100, owner.TableXMinIntersectionRequiredInPercents));
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 46) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 46) };
			ok.Click += (sender, e) => this.owner.TableXMinIntersectionRequiredInPercents = (int)percents.Value;
			Controls.Add(new Label { Text = "Part of a cell's width inside its column (%)", Location = new Point(10, 14), AutoSize = true });
			Controls.Add(percents);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
