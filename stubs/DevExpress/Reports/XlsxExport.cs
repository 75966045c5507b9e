// Stand-in for the DevExpress reporting library: writes a built document as an XLSX sheet (ClosedXML).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI.Printing
{
    internal static class XlsxExport
    {
        /// <summary>Pages are stacked into one sheet; each brick's edges become row and column borders, so bricks map to (merged) cells.</summary>
        public static void Write(XtraReport report, List<Page> pages, Stream stream)
        {
            var items = new List<(Brick b, float x, float y, float r, float bt)>();
            float offset = 0;
            foreach (var p in pages)
            {
                foreach (var b in p.Bricks.Where(b => b.Line == null && b.R.Width >= 1 && b.R.Height >= 1))
                    items.Add((b, R(b.R.Left), R(b.R.Top + offset), R(b.R.Right), R(b.R.Bottom + offset)));
                offset += p.Height;
            }
            var xs = items.SelectMany(i => new[] { i.x, i.r }).Distinct().OrderBy(v => v).ToList();
            var ys = items.SelectMany(i => new[] { i.y, i.bt }).Distinct().OrderBy(v => v).ToList();
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add(string.IsNullOrEmpty(report.Name) ? "Sheet1" : report.Name.Length > 31 ? report.Name.Substring(0, 31) : report.Name);
                for (int i = 0; i + 1 < xs.Count; i++) ws.Column(i + 1).Width = Math.Max(0.1, (xs[i + 1] - xs[i]) * 0.96 / 7);
                for (int i = 0; i + 1 < ys.Count; i++) ws.Row(i + 1).Height = Math.Max(0.1, (ys[i + 1] - ys[i]) * 0.72);
                var used = new HashSet<(int, int)>();
                foreach (var (b, x, y, r, bt) in items)
                {
                    int c1 = xs.BinarySearch(x) + 1, c2 = xs.BinarySearch(r), r1 = ys.BinarySearch(y) + 1, r2 = ys.BinarySearch(bt);
                    if (b.Image != null)
                    {
                        ws.AddPicture(new MemoryStream(HtmlExport.PngBytes(b.Image))).MoveTo(ws.Cell(r1, c1))
                          .WithSize(Math.Max(1, (int)((r - x) * 0.96)), Math.Max(1, (int)((bt - y) * 0.96)));
                        continue;
                    }
                    bool free = true;
                    for (int i = r1; i <= r2 && free; i++) for (int j = c1; j <= c2 && free; j++) free = !used.Contains((i, j));
                    if (!free) continue;
                    for (int i = r1; i <= r2; i++) for (int j = c1; j <= c2; j++) used.Add((i, j));
                    var range = ws.Range(r1, c1, r2, c2);
                    if (r2 > r1 || c2 > c1) range.Merge();
                    var cell = ws.Cell(r1, c1);
                    if (!string.IsNullOrEmpty(b.Text)) cell.SetValue(b.Text);
                    var st = range.Style;
                    st.Font.FontName = b.Font.Name;
                    st.Font.FontSize = b.Font.Size;
                    st.Font.Bold = b.Font.Bold;
                    st.Font.Italic = b.Font.Italic;
                    st.Font.FontColor = Color(b.Fore);
                    if (b.Back.A != 0) st.Fill.BackgroundColor = Color(b.Back);
                    st.Alignment.WrapText = b.WordWrap;
                    string h = HtmlExport.Horizontal(b.Align), v = HtmlExport.Vertical(b.Align);
                    st.Alignment.Horizontal = h == "center" ? XLAlignmentHorizontalValues.Center : h == "right" ? XLAlignmentHorizontalValues.Right
                        : h == "justify" ? XLAlignmentHorizontalValues.Justify : XLAlignmentHorizontalValues.Left;
                    st.Alignment.Vertical = v == "center" ? XLAlignmentVerticalValues.Center : v == "flex-end" ? XLAlignmentVerticalValues.Bottom : XLAlignmentVerticalValues.Top;
                    var bc = Color(b.BorderColor);
                    if ((b.Borders & BorderSide.Left) != 0) { st.Border.LeftBorder = XLBorderStyleValues.Thin; st.Border.LeftBorderColor = bc; }
                    if ((b.Borders & BorderSide.Top) != 0) { st.Border.TopBorder = XLBorderStyleValues.Thin; st.Border.TopBorderColor = bc; }
                    if ((b.Borders & BorderSide.Right) != 0) { st.Border.RightBorder = XLBorderStyleValues.Thin; st.Border.RightBorderColor = bc; }
                    if ((b.Borders & BorderSide.Bottom) != 0) { st.Border.BottomBorder = XLBorderStyleValues.Thin; st.Border.BottomBorderColor = bc; }
                }
                wb.SaveAs(stream);
            }
        }

        static float R(float v) => (float)Math.Round(v);

        static XLColor Color(System.Drawing.Color c) => XLColor.FromArgb(c.A, c.R, c.G, c.B);
    }
}
