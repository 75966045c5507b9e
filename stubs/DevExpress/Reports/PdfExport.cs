// Stand-in for the DevExpress reporting library: writes a built document as PDF (PDFsharp).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraReports.UI.Printing
{
    internal static class PdfExport
    {
        const double Pt = 0.72; // hundredths of an inch to points

        public static void Write(XtraReport report, List<Page> pages, Stream stream)
        {
            FontFiles.Install();
            var doc = new PdfDocument();
            doc.Info.Author = report.ExportOptions.Pdf.DocumentOptions.Author ?? "";
            doc.Info.Title = report.ExportOptions.Pdf.DocumentOptions.Title ?? report.Name ?? "";
            foreach (var p in pages)
            {
                var pg = doc.AddPage();
                pg.Width = XUnit.FromPoint(p.Width * Pt);
                pg.Height = XUnit.FromPoint(p.Height * Pt);
                using (var g = XGraphics.FromPdfPage(pg))
                    foreach (var b in p.Bricks) Draw(g, b);
            }
            if (doc.PageCount == 0) doc.AddPage();
            doc.Save(stream, false);
        }

        static XColor C(System.Drawing.Color c) => XColor.FromArgb(c.A, c.R, c.G, c.B);

        static void Draw(XGraphics g, Brick b)
        {
            double x = b.R.X * Pt, y = b.R.Y * Pt, w = b.R.Width * Pt, h = b.R.Height * Pt;
            if (b.Line != null)
            {
                var pen = new XPen(C(b.Fore), b.Line.LineWidth * Pt)
                {
                    DashStyle = b.Line.LineStyle == DevExpress.Drawing.DXDashStyle.Solid ? XDashStyle.Solid
                        : b.Line.LineStyle == DevExpress.Drawing.DXDashStyle.Dot ? XDashStyle.Dot : XDashStyle.Dash
                };
                switch (b.Line.LineDirection)
                {
                    case LineDirection.Horizontal: g.DrawLine(pen, x, y + h / 2, x + w, y + h / 2); break;
                    case LineDirection.Vertical: g.DrawLine(pen, x + w / 2, y, x + w / 2, y + h); break;
                    case LineDirection.Slant: g.DrawLine(pen, x, y + h, x + w, y); break;
                    default: g.DrawLine(pen, x, y, x + w, y + h); break;
                }
                return;
            }
            if (b.Back.A != 0) g.DrawRectangle(new XSolidBrush(C(b.Back)), x, y, w, h);
            if (b.Borders != BorderSide.None)
            {
                var pen = new XPen(C(b.BorderColor), Math.Max(0.5, b.BorderWidth * Pt));
                if ((b.Borders & BorderSide.Left) != 0) g.DrawLine(pen, x, y, x, y + h);
                if ((b.Borders & BorderSide.Top) != 0) g.DrawLine(pen, x, y, x + w, y);
                if ((b.Borders & BorderSide.Right) != 0) g.DrawLine(pen, x + w, y, x + w, y + h);
                if ((b.Borders & BorderSide.Bottom) != 0) g.DrawLine(pen, x, y + h, x + w, y + h);
            }
            if (b.Image != null) { DrawImage(g, b, x, y, w, h); return; }
            if (string.IsNullOrEmpty(b.Text)) return;
            var f = b.Font;
            var style = (f.Bold ? XFontStyleEx.Bold : 0) | (f.Italic ? XFontStyleEx.Italic : 0) | (f.Underline ? XFontStyleEx.Underline : 0);
            var font = new XFont(f.Name, f.Size, style);
            double left = x + b.Pad.Left * Pt, top = y + b.Pad.Top * Pt;
            double aw = w - (b.Pad.Left + b.Pad.Right) * Pt, ah = h - (b.Pad.Top + b.Pad.Bottom) * Pt;
            var lines = Wrap(g, font, b.Text, b.WordWrap ? aw : double.MaxValue);
            double lh = font.GetHeight();
            double total = lines.Count * lh;
            string va = HtmlExport.Vertical(b.Align), ha = HtmlExport.Horizontal(b.Align);
            double ly = va == "center" ? top + (ah - total) / 2 : va == "flex-end" ? top + ah - total : top;
            var brush = new XSolidBrush(C(b.Fore));
            g.Save();
            g.IntersectClip(new XRect(x, y, w, h));
            foreach (var line in lines)
            {
                double lw = g.MeasureString(line, font).Width;
                double lx = ha == "center" ? left + (aw - lw) / 2 : ha == "right" ? left + aw - lw : left;
                g.DrawString(line, font, brush, lx, ly, XStringFormats.TopLeft);
                ly += lh;
            }
            g.Restore();
        }

        static List<string> Wrap(XGraphics g, XFont font, string text, double width)
        {
            var lines = new List<string>();
            foreach (var para in text.Replace("\r", "").Split('\n'))
            {
                var line = "";
                foreach (var word in para.Split(' '))
                {
                    var test = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && g.MeasureString(test, font).Width > width) { lines.Add(line); line = word; }
                    else line = test;
                }
                lines.Add(line);
            }
            return lines;
        }

        static void DrawImage(XGraphics g, Brick b, double x, double y, double w, double h)
        {
            var img = XImage.FromStream(new MemoryStream(HtmlExport.PngBytes(b.Image)));
            double iw = b.Image.Width * Pt, ih = b.Image.Height * Pt;
            switch (b.Sizing)
            {
                case ImageSizeMode.StretchImage: g.DrawImage(img, x, y, w, h); return;
                case ImageSizeMode.ZoomImage:
                case ImageSizeMode.Squeeze:
                    double s = Math.Min(w / iw, h / ih);
                    if (b.Sizing == ImageSizeMode.Squeeze) s = Math.Min(1, s);
                    g.DrawImage(img, x + (w - iw * s) / 2, y + (h - ih * s) / 2, iw * s, ih * s);
                    return;
                default:
                    g.Save();
                    g.IntersectClip(new XRect(x, y, w, h));
                    if (b.Sizing == ImageSizeMode.CenterImage) g.DrawImage(img, x + (w - iw) / 2, y + (h - ih) / 2, iw, ih);
                    else g.DrawImage(img, x, y, iw, ih);
                    g.Restore();
                    return;
            }
        }
    }

    /// <summary>Fonts for PDF: every family maps to the machine's DejaVu Sans faces (or the first TrueType font found).</summary>
    internal class FontFiles : IFontResolver
    {
        static readonly object Gate = new object();

        public static void Install()
        {
            lock (Gate)
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FontFiles();
        }

        /// <summary>
        /// The family name is ignored, so every report font resolves to one face chosen only by
        /// bold and italic. DevExpress's PDF export uses the requested font family.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
            new FontResolverInfo((isBold ? "B" : "") + (isItalic ? "I" : "") + "|");

        public byte[] GetFont(string faceName)
        {
            bool bold = faceName.StartsWith("B"), italic = faceName.Contains("I|");
            string name = "DejaVuSans" + (bold || italic ? "-" : "") + (bold ? "Bold" : "") + (italic ? "Oblique" : "") + ".ttf";
            var dir = "/usr/share/fonts";
            var files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.ttf", SearchOption.AllDirectories) : new string[0];
            // When no DejaVu file is found under /usr/share/fonts, the Fonts folder's arial.ttf or
            // arialbd.ttf is tried. That choice looks only at bold, so italic is lost.
            var win = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), bold ? "arialbd.ttf" : "arial.ttf");
            var file = files.FirstOrDefault(f => Path.GetFileName(f) == name) ?? files.FirstOrDefault(f => Path.GetFileName(f) == "DejaVuSans.ttf")
                ?? (File.Exists(win) ? win : files.FirstOrDefault());
            if (file == null) throw new FileNotFoundException("No TrueType font found for PDF export.");
            return File.ReadAllBytes(file);
        }
    }
}
