// Stand-in for the DevExpress web controls: ASPxGridViewExporter writes a grid's rows as XLSX (ClosedXML) or PDF (PDFsharp).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ClosedXML.Excel;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DevExpress.Web
{
    public class PageHeaderFooter
    {
        readonly Style style = new Style();
        public string Left { get; set; }
        public string Center { get; set; }
        public string Right { get; set; }
        public FontInfo Font => style.Font;
    }

    public class ASPxGridViewExporter : Control
    {
        public string GridViewID { get; set; }
        public string FileName { get; set; }
        public bool Landscape { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PageHeaderFooter PageHeader { get; } = new PageHeaderFooter();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PageHeaderFooter PageFooter { get; } = new PageHeaderFooter();
        public event ASPxGridViewExportRenderingEventHandler RenderBrick;

        ASPxGridView Grid => (NamingContainer?.FindControl(GridViewID) ?? Page?.FindControl(GridViewID)) as ASPxGridView
            ?? throw new InvalidOperationException("Grid '" + GridViewID + "' not found");

        // Header and data cells with the styles RenderBrick gives them.
        List<List<ASPxGridViewExportRenderingEventArgs>> Cells()
        {
            var g = Grid;
            var cols = g.ExportColumns.ToList();
            var result = new List<List<ASPxGridViewExportRenderingEventArgs>>();
            var head = cols.Select(c => new ASPxGridViewExportRenderingEventArgs(g, c, GridViewRowType.Header, -1, c.Caption, c.Caption)).ToList();
            head.ForEach(e => { e.BrickStyle.BackColor = Color.LightGray; RenderBrick?.Invoke(this, e); });
            result.Add(head);
            for (int i = 0; i < g.VisibleRowCount; i++)
            {
                int row = i;
                var cells = cols.Select(c => new ASPxGridViewExportRenderingEventArgs(g, c, GridViewRowType.Data, row, g.GetRowValues(row, c.FieldName), g.DisplayText(c, row))).ToList();
                cells.ForEach(e => RenderBrick?.Invoke(this, e));
                result.Add(cells);
            }
            return result;
        }

        public void WriteXlsx(Stream stream)
        {
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Sheet1");
                var rows = Cells();
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Count; c++)
                    {
                        var e = rows[r][c];
                        var cell = ws.Cell(r + 1, c + 1);
                        var v = e.Value;
                        if (r > 0 && (v is DateTime || v is decimal || v is double || v is int || v is long || v is float) && e.Text == Convert.ToString(v)) cell.Value = XLCellValue.FromObject(v);
                        else cell.Value = e.Text ?? "";
                        cell.Style.Fill.BackgroundColor = XLColor.FromColor(e.BrickStyle.BackColor);
                        cell.Style.Font.FontColor = XLColor.FromColor(e.BrickStyle.ForeColor);
                        if (r == 0) cell.Style.Font.Bold = true;
                    }
                ws.Columns().AdjustToContents();
                wb.SaveAs(stream);
            }
        }

        public void WritePdf(Stream stream)
        {
            DevExpress.XtraReports.UI.Printing.FontFiles.Install();
            var rows = Cells();
            var doc = new PdfDocument();
            int cols = Math.Max(1, rows[0].Count);
            PdfPage page = null;
            XGraphics g = null;
            double y = 0, width = 0, colW = 0;
            var headFont = new XFont(PageHeader.Font.Name ?? "Arial", PageHeader.Font.Size.Unit.IsEmpty ? 12 : PageHeader.Font.Size.Unit.Value, PageHeader.Font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            for (int r = 0; r < rows.Count; r++)
            {
                if (page == null || y > page.Height.Point - 50)
                {
                    g?.Dispose();
                    page = doc.AddPage();
                    if (Landscape) page.Orientation = PdfSharp.PageOrientation.Landscape;
                    g = XGraphics.FromPdfPage(page);
                    width = page.Width.Point - 60;
                    colW = width / cols;
                    y = 30;
                    // Only the header's Center text and the footer's Center and Right texts are
                    // drawn, so Left (and the header's Right) never appear. DevExpress prints the
                    // Left, Center and Right parts of both the page header and the page footer.
                    if (!string.IsNullOrEmpty(PageHeader.Center)) { g.DrawString(Fill(PageHeader.Center), headFont, XBrushes.Black, new XRect(30, y, width, 20), XStringFormats.Center); y += 24; }
                    if (!string.IsNullOrEmpty(PageFooter.Center)) g.DrawString(Fill(PageFooter.Center), new XFont("Arial", 8), XBrushes.Black, new XRect(30, page.Height.Point - 30, width, 14), XStringFormats.Center);
                    if (!string.IsNullOrEmpty(PageFooter.Right)) g.DrawString(Fill(PageFooter.Right), new XFont("Arial", 8), XBrushes.Black, new XRect(30, page.Height.Point - 30, width, 14), XStringFormats.CenterRight);
                }
                for (int c = 0; c < rows[r].Count; c++)
                {
                    var e = rows[r][c];
                    var rect = new XRect(30 + c * colW, y, colW, 16);
                    var s = e.BrickStyle;
                    g.DrawRectangle(XPens.Gray, new XSolidBrush(XColor.FromArgb(s.BackColor.A, s.BackColor.R, s.BackColor.G, s.BackColor.B)), rect);
                    var font = new XFont(s.Font?.Name ?? "Arial", s.Font?.SizeInPoints ?? 7, r == 0 ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                    g.DrawString(e.Text ?? "", font, new XSolidBrush(XColor.FromArgb(s.ForeColor.A, s.ForeColor.R, s.ForeColor.G, s.ForeColor.B)), new XRect(rect.X + 2, rect.Y, rect.Width - 4, rect.Height), XStringFormats.CenterLeft);
                }
                y += 16;
            }
            g?.Dispose();
            doc.Save(stream, false);
        }

        /// <summary>
        /// Only the [Date Printed] and [Time Printed] placeholders are replaced. The other
        /// DevExpress placeholders, such as [Page # of Pages #] or [User Name], come out literally
        /// as written.
        /// </summary>
        static string Fill(string s) => s?.Replace("[Date Printed]", DateTime.Now.ToShortDateString()).Replace("[Time Printed]", DateTime.Now.ToShortTimeString());

        void Send(string fileName, string ext, string type, Action<Stream> write)
        {
            var ms = new MemoryStream();
            write(ms);
            var resp = HttpContext.Current.Response;
            resp.Clear();
            resp.ContentType = type;
            resp.AddHeader("Content-Disposition", "attachment; filename=\"" + (fileName ?? FileName ?? "export") + "." + ext + "\"");
            resp.BinaryWrite(ms.ToArray());
            resp.Flush();
            HttpContext.Current.ApplicationInstance.CompleteRequest();
            resp.SuppressContent = true;
        }

        public void WritePdfToResponse(string fileName) => Send(fileName, "pdf", "application/pdf", WritePdf);
        public void WriteXlsxToResponse(string fileName) => Send(fileName, "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", WriteXlsx);
    }
}
