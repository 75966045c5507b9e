using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using time.track.resources.Resources.Localization;

/// <summary>Buttons that export the page's grid (its first ASPxGridView, as bound on this request) to Excel or PDF.</summary>
public class GenericExport : UserControl
{
    protected ASPxButton ButtonExcel;
    protected ASPxButton ButtonPdf;
    protected ASPxGridViewExporter Exporter;

    protected void Page_Load(object sender, EventArgs e)
    {
        ButtonExcel.Text = Resx.Excel;
        ButtonPdf.Text = Resx.ExportPdf;
        // A file is sent in the response, so inside an UpdatePanel the buttons need a full postback.
        var scriptManager = ScriptManager.GetCurrent(Page);
        scriptManager?.RegisterPostBackControl(ButtonExcel);
        scriptManager?.RegisterPostBackControl(ButtonPdf);
    }

    protected void ButtonExcel_Click(object sender, EventArgs e)
    {
        if (FindGrid())
            Exporter.WriteXlsxToResponse(Path.GetFileNameWithoutExtension(Request.Path));
    }

    protected void ButtonPdf_Click(object sender, EventArgs e)
    {
        if (FindGrid())
            Exporter.WritePdfToResponse(Path.GetFileNameWithoutExtension(Request.Path));
    }

    bool FindGrid()
    {
        var grid = Find(Page);
        if (grid == null)
            return false;
        Exporter.GridViewID = grid.UniqueID;
        Exporter.PageHeader.Center = Page.Header?.Title;
        return true;
    }

    static ASPxGridView Find(Control control) =>
        control as ASPxGridView ?? control.Controls.Cast<Control>().Select(Find).FirstOrDefault(g => g != null);
}
