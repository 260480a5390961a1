// Shows the OCR image filters chosen (their names) and edits them in the filters dialog
// (ImagePreprocessingFiltersForm). With PreviewEnabled the dialog's Apply hands the filters to the Host, which previews
// them on the page.
using System;
using System.Linq;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

internal class FilterEditor : UserControl
{
    private readonly Label names = new Label();
    private readonly Button edit = new Button();
    private ImagePreprocessingFiltersCollection filters = new ImagePreprocessingFiltersCollection();

    internal FilterEditor()
    {
        edit.Text = "...";
        edit.Dock = DockStyle.Right;
        edit.Width = 32;
        edit.Click += OnEditClick;
        names.Dock = DockStyle.Fill;
        names.AutoEllipsis = true;
        names.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        Controls.Add(names);
        Controls.Add(edit);
        ShowNames();
    }

    public event EventHandler FiltersChanged;

    public bool PreviewEnabled { get; set; }

    public IContainerHost Host { get; set; }

    public ImagePreprocessingFiltersCollection Filters
    {
        get { return filters; }
        set
        {
            filters = value ?? new ImagePreprocessingFiltersCollection();
            ShowNames();
        }
    }

    private void ShowNames()
    {
        names.Text = filters.Any() ? string.Join(", ", filters.Select(filter => filter.Type.ToString())) : "(none)";
    }

    private void OnEditClick(object sender, EventArgs e)
    {
        using (ImagePreprocessingFiltersForm form = new ImagePreprocessingFiltersForm(filters))
        {
            form.Host = PreviewEnabled ? Host : null;
            form.ApplyEnabled = PreviewEnabled && Host != null;
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            Filters = new ImagePreprocessingFiltersCollection(form.Filters);
        }
        FiltersChanged?.Invoke(this, EventArgs.Empty);
    }
}
