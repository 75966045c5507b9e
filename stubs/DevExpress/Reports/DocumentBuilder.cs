// Stand-in for the DevExpress reporting library: lays a report's bands out over its data rows into pages.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI.Printing
{
    /// <summary>One printed item on a page; coordinates in hundredths of an inch.</summary>
    internal class Brick
    {
        public RectangleF R;
        public string Text, Html, Format;
        public DXFont Font;
        public Color Fore, Back, BorderColor;
        public BorderSide Borders;
        public float BorderWidth;
        public TextAlignment Align;
        public PaddingInfo Pad;
        public bool WordWrap;
        public Image Image;
        public ImageSizeMode Sizing;
        public XRLine Line;
        public PageInfo? PageInfo;
    }

    internal class Page
    {
        public float Width, Height;
        public List<Brick> Bricks = new List<Brick>();
    }

    internal class DocumentBuilder
    {
        class Placed { public XRControl C; public RectangleF R; }

        readonly XtraReport report;
        readonly List<Page> pages = new List<Page>();
        readonly List<XtraReportBase> scopes = new List<XtraReportBase>();
        Page page;
        float y, bodyTop, bodyBottom;
        bool pendingBreak, headerAfterReportHeader;
        List<float> breaks;

        public DocumentBuilder(XtraReport report) { this.report = report; }

        public List<Page> Build()
        {
            if (report.RaiseBeforePrint())
            {
                NewPage();
                PrintReport(report);
                ClosePage();
            }
            for (int i = 0; i < pages.Count; i++)
                foreach (var b in pages[i].Bricks.Where(b => b.PageInfo.HasValue))
                    b.Text = PageInfoText(b, i, pages.Count);
            return pages;
        }

        static string PageInfoText(Brick b, int index, int count)
        {
            try
            {
                switch (b.PageInfo.Value)
                {
                    case PageInfo.None: return b.Text;
                    case PageInfo.NumberOfTotal: return string.Format(b.Format ?? "{0} / {1}", index + 1, count);
                    case PageInfo.DateTime: return string.Format(b.Format ?? "{0}", DateTime.Now);
                    case PageInfo.UserName: return string.Format(b.Format ?? "{0}", Environment.UserName);
                    default: return string.Format(b.Format ?? "{0}", index + 1);
                }
            }
            catch (FormatException) { return b.Format; }
        }

        // Report / sub-report: header, groups, detail (and detail reports) per row, footers.
        void PrintReport(XtraReportBase r)
        {
            var rows = r.ReadRows();
            r.Rows = rows;
            r.RowIndex = -1;
            scopes.Add(r);
            var groups = r.Bands.OfType<GroupHeaderBand>().OrderByDescending(g => g.Level).ToList();
            var footers = r.Bands.OfType<GroupFooterBand>().ToList();
            var details = r.Bands.OfType<DetailReportBand>().OrderBy(d => d.Level).ToList();
            int n = rows?.Count ?? 1;
            if (rows != null && n > 0) r.SetRow(0);
            Print(r.Bands[BandKind.ReportHeader]);
            if (r == report && headerAfterReportHeader) { headerAfterReportHeader = false; y += PrintAt(report.Bands[BandKind.PageHeader], y); }
            object[] last = null;
            for (int i = 0; i < n; i++)
            {
                var keys = groups.Select(g => GroupKey(g, rows?[i])).ToArray();
                int changed = 0;
                if (last != null)
                {
                    while (changed < keys.Length && Equals(keys[changed], last[changed])) changed++;
                    for (int g = groups.Count - 1; g >= changed; g--) Print(footers.FirstOrDefault(f => f.Level == groups[g].Level));
                }
                if (rows != null && i > 0) r.SetRow(i);
                for (int g = changed; g < groups.Count; g++) Print(groups[g]);
                Print(r.Bands[BandKind.Detail]);
                foreach (var d in details) if (d.Visible) PrintReport(d);
                last = keys;
            }
            if (n > 0)
                for (int g = groups.Count - 1; g >= 0; g--) Print(footers.FirstOrDefault(f => f.Level == groups[g].Level));
            Print(r.Bands[BandKind.ReportFooter]);
            scopes.Remove(r);
        }

        object GroupKey(GroupHeaderBand g, object row) =>
            string.Join("\u0001", g.GroupFields.Select(f => row != null && TryValue(row, f.FieldName, out var v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : ""));

        void NewPage()
        {
            if (page != null) ClosePage();
            page = new Page { Width = report.PageWidth, Height = report.PageHeight };
            pages.Add(page);
            var m = report.Margins;
            PrintAt(report.Bands[BandKind.TopMargin], 0);
            PrintAt(report.Bands[BandKind.BottomMargin], page.Height - m.Bottom);
            // On the first page the report header comes before the page header.
            headerAfterReportHeader = pages.Count == 1 && report.Bands[BandKind.ReportHeader] != null;
            y = m.Top + (headerAfterReportHeader ? 0 : PrintAt(report.Bands[BandKind.PageHeader], m.Top));
            bodyTop = y;
            var footer = report.Bands[BandKind.PageFooter];
            bodyBottom = page.Height - m.Bottom - (footer != null && footer.Visible ? footer.HeightF : 0);
        }

        void ClosePage()
        {
            var footer = report.Bands[BandKind.PageFooter];
            if (footer != null) PrintAt(footer, page.Height - report.Margins.Bottom - footer.HeightF);
            page = null;
        }

        // A band fixed on the page (margins, page header and footer); returns its height.
        float PrintAt(Band b, float top)
        {
            if (b == null || !b.Visible) return 0;
            var items = Layout(b, out float h);
            if (items == null) return 0;
            Emit(items, top, 0);
            return h;
        }

        // A band in the flow: on this page, on the next one, or split over several.
        void Print(Band b)
        {
            if (b == null || !b.Visible) return;
            if (pendingBreak) { pendingBreak = false; NewPage(); }
            var items = Layout(b, out float h);
            if (items == null) return;
            var bks = breaks;
            if (y + h > bodyBottom && y > bodyTop && (h <= bodyBottom - bodyTop || b.KeepTogether)) NewPage();
            if (y + h <= bodyBottom && bks.Count == 0) { Emit(items, y, 0); y += h; return; }
            float shift = 0;
            var order = items.OrderBy(p => p.R.Top).ToList();
            var part = new List<Placed>();
            foreach (var p in order)
            {
                float pb = bks.Where(k => k > shift && k <= p.R.Top).DefaultIfEmpty(-1).Max();
                bool overflow = y + p.R.Bottom - shift > bodyBottom && p.R.Top > shift && y + p.R.Top - shift > bodyTop;
                if (pb >= 0 || overflow)
                {
                    Emit(part, y, shift);
                    part.Clear();
                    NewPage();
                    shift = pb >= 0 ? pb : p.R.Top;
                }
                part.Add(p);
            }
            Emit(part, y, shift);
            y += Math.Max(0, h - shift);
            pendingBreak = bks.Any(k => k > shift);
        }

        void Emit(List<Placed> items, float top, float shift)
        {
            var shown = items.Where(p => p.C.RaisePrintOnPage(pages.Count - 1, pages.Count)).ToList();
            foreach (var p in shown)
            {
                var r = p.R;
                r.Offset(report.Margins.Left, top - shift);
                page.Bricks.Add(MakeBrick(p.C, r));
            }
        }

        // Raises the events, applies the bindings and places the band's controls (band coordinates).
        List<Placed> Layout(Band b, out float height)
        {
            height = 0;
            breaks = new List<float>();
            if (!b.RaiseBeforePrint()) return null;
            ApplyBindings(b);
            var items = new List<Placed>();
            foreach (var c in b.Controls) LayoutControl(c, 0, 0, items);
            height = Math.Max(b.HeightF, items.Count == 0 ? 0 : items.Max(p => p.R.Bottom));
            return items;
        }

        void LayoutControl(XRControl c, float ox, float oy, List<Placed> items)
        {
            if (!c.Visible || !c.RaiseBeforePrint()) return;
            ApplyBindings(c);
            var r = new RectangleF(ox + c.LocationFloat.X, oy + c.LocationFloat.Y, c.WidthF, c.HeightF);
            if (c is XRPageBreak) { breaks.Add(r.Y); return; }
            if (c is XRTable t) { LayoutTable(t, r, items); return; }
            if (c.CanGrow && !(c is XRPictureBox) && !(c is XRLine)) r.Height = Math.Max(r.Height, TextHeight(c, r.Width));
            items.Add(new Placed { C = c, R = r });
            foreach (var child in c.Controls) LayoutControl(child, r.X, r.Y, items);
        }

        void LayoutTable(XRTable t, RectangleF r, List<Placed> items)
        {
            float cy = r.Y;
            foreach (var row in t.Rows)
            {
                if (!row.Visible || !row.RaiseBeforePrint()) continue;
                ApplyBindings(row);
                float rh = row.HeightF;
                var widths = CellWidths(row, t.WidthF);
                var cells = new List<(Placed cell, List<Placed> inner)>();
                float cx = r.X;
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    var cell = row.Cells[i];
                    float w = widths[i];
                    if (cell.Visible && cell.RaiseBeforePrint())
                    {
                        ApplyBindings(cell);
                        var inner = new List<Placed>();
                        foreach (var child in cell.Controls) LayoutControl(child, cx, cy, inner);
                        if (cell.CanGrow) rh = Math.Max(rh, TextHeight(cell, w));
                        if (inner.Count > 0) rh = Math.Max(rh, inner.Max(p => p.R.Bottom) - cy);
                        cells.Add((new Placed { C = cell, R = new RectangleF(cx, cy, w, 0) }, inner));
                    }
                    cx += w;
                }
                foreach (var (cell, inner) in cells)
                {
                    cell.R.Height = rh;
                    items.Add(cell);
                    items.AddRange(inner);
                }
                cy += rh;
            }
        }

        // Cells with a set width keep it; the rest share what is left by weight; all scaled to the table.
        static float[] CellWidths(XRTableRow row, float total)
        {
            var cells = row.Cells;
            float set = cells.Where(c => c.HasWidth).Sum(c => c.WidthF);
            double weights = cells.Where(c => !c.HasWidth).Sum(c => c.Weight);
            float rest = Math.Max(0, total - set);
            var w = cells.Select(c => c.HasWidth ? c.WidthF : weights > 0 ? (float)(rest * c.Weight / weights) : 0).ToArray();
            float sum = w.Sum();
            if (sum > 0 && Math.Abs(sum - total) > 0.5f) for (int i = 0; i < w.Length; i++) w[i] = w[i] * total / sum;
            return w;
        }

        // Height the control's text needs at this width (approximate glyph widths).
        float TextHeight(XRControl c, float width)
        {
            var text = c is XRRichText rt && rt.Html != null ? HtmlExport.PlainText(rt.Html) : Display(c);
            if (string.IsNullOrEmpty(text)) return 0;
            var f = c.Font;
            var pad = c.Padding;
            // Character width is estimated from the font size alone (0.6 of the size for bold,
            // 0.52 otherwise) rather than measured from glyphs as DevExpress does. A 10pt regular
            // font gives 10 × 0.52 × 100 / 72 ≈ 7.2 hundredths of an inch per character, so grown
            // heights can differ from the real library's.
            float charW = f.Size * (f.Bold ? 0.6f : 0.52f) * 100f / 72f;
            float lineH = f.Size * 1.25f * 100f / 72f;
            float avail = Math.Max(charW, width - pad.Left - pad.Right - 2);
            int lines = 0;
            foreach (var para in text.Replace("\r", "").Split('\n'))
                lines += c.WordWrap ? Math.Max(1, (int)Math.Ceiling(para.Length * charW / avail)) : 1;
            return lines * lineH + pad.Top + pad.Bottom + 2;
        }

        Brick MakeBrick(XRControl c, RectangleF r)
        {
            var b = new Brick
            {
                R = r, Font = c.Font, Fore = c.ForeColor, Back = c.BackColor, BorderColor = c.BorderColor,
                Borders = c.Borders, BorderWidth = c.BorderWidth, Align = c.TextAlignment, Pad = c.Padding, WordWrap = c.WordWrap
            };
            switch (c)
            {
                case XRPictureBox p: b.Image = p.Image; b.Sizing = p.Sizing; break;
                case XRLine l: b.Line = l; break;
                case XRPageInfo pi: b.PageInfo = pi.PageInfo; b.Format = pi.TextFormatString; b.Text = pi.Text; break;
                case XRRichText rt: b.Html = rt.Html; b.Text = rt.Html == null ? Display(c) : HtmlExport.PlainText(rt.Html); break;
                default: b.Text = Display(c); break;
            }
            return b;
        }

        // The control's text, with [Field] placeholders filled from the current row unless Text is bound.
        string Display(XRControl c)
        {
            var t = c.Text ?? "";
            if (t.IndexOf('[') < 0 || c.ExpressionBindings.Any(e => e.PropertyName == "Text") || c.DataBindings.Any(d => d.PropertyName == "Text"))
                return t;
            return Regex.Replace(t, @"\[([^\[\]]+)\]", m => TryField(m.Groups[1].Value, out var v) ? FormatValue(v, c.TextFormatString) : m.Value);
        }

        void ApplyBindings(XRControl c)
        {
            foreach (var e in c.ExpressionBindings) SetProperty(c, e.PropertyName, Evaluate(e.Expression), c.TextFormatString);
            foreach (var d in c.DataBindings)
                if (TryField(d.DataMember, out var v)) SetProperty(c, d.PropertyName, v, d.FormatString ?? c.TextFormatString);
        }

        static void SetProperty(XRControl c, string property, object v, string format)
        {
            // This stub applies only Text, Visible, BackColor, ForeColor and, on picture boxes,
            // Image or ImageSource. A binding to any other property name has no effect, whereas
            // DevExpress bindings reach other properties as well.
            switch (property)
            {
                case "Text": c.Text = FormatValue(v, format); break;
                case "Visible": c.Visible = v != null && v != DBNull.Value && Convert.ToBoolean(v); break;
                case "BackColor": c.BackColor = ToColor(v); break;
                case "ForeColor": c.ForeColor = ToColor(v); break;
                case "Image":
                case "ImageSource":
                    if (c is XRPictureBox p) p.Image = v as Image ?? (v is byte[] bytes && bytes.Length > 0 ? Image.FromStream(new System.IO.MemoryStream(bytes)) : null);
                    break;
            }
        }

        static Color ToColor(object v) => v is Color col ? col : ColorTranslator.FromHtml(Convert.ToString(v));

        static string FormatValue(object v, string format)
        {
            if (v == null || v == DBNull.Value) return "";
            return string.IsNullOrEmpty(format) ? Convert.ToString(v) : string.Format(format, v);
        }

        // Expression: terms joined by '+'; a term is [Field], 'text' or a number.
        object Evaluate(string expression)
        {
            // Only [Field], 'text' and number tokens are picked out, and every other character is
            // skipped, so operators and functions of the DevExpress expression language are not
            // applied. For example, "[Price] * [Qty]" with 2 and 3 yields their sum, 5, not 6.
            var terms = Regex.Matches(expression ?? "", @"\[(?<f>[^\[\]]+)\]|'(?<s>(?:[^']|'')*)'|(?<n>-?\d+(?:\.\d+)?)")
                .Cast<Match>().Select(m => m.Groups["f"].Success ? (TryField(m.Groups["f"].Value, out var v) ? v : null)
                    : m.Groups["s"].Success ? m.Groups["s"].Value.Replace("''", "'")
                    : (object)double.Parse(m.Groups["n"].Value, CultureInfo.InvariantCulture)).ToList();
            if (terms.Count == 1) return terms[0];
            if (terms.Count > 0 && terms.All(t => t is IConvertible && !(t is string) && !(t is DateTime) && !(t is bool)))
                return terms.Sum(t => Convert.ToDouble(t));
            return string.Concat(terms.Select(t => FormatValue(t, null)));
        }

        // Field of the innermost report's current row, else of the outer ones.
        bool TryField(string name, out object value)
        {
            for (int i = scopes.Count - 1; i >= 0; i--)
            {
                var row = scopes[i].GetCurrentRow();
                if (row == null) continue;
                if (TryValue(row, name, out value)) return true;
                int dot = name.LastIndexOf('.');
                if (dot > 0 && TryValue(row, name.Substring(dot + 1), out value)) return true;
            }
            value = null;
            return false;
        }

        static bool TryValue(object row, string path, out object value)
        {
            value = row;
            foreach (var part in path.Split('.'))
            {
                if (value == null) return false;
                var prop = TypeDescriptor.GetProperties(value).Find(part, true);
                if (prop == null) return false;
                value = prop.GetValue(value);
            }
            return true;
        }
    }
}
