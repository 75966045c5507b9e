// Stand-in for the DevExpress reporting library: renders a built document's pages as HTML.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI.Printing
{
    internal static class HtmlExport
    {
        const float Px = 0.96f; // hundredths of an inch to CSS pixels

        static string N(float v) => (v * Px).ToString("0.##", CultureInfo.InvariantCulture);

        public static string Color(Color c) => c.A == 0 ? "transparent" : $"rgba({c.R},{c.G},{c.B},{(c.A / 255f).ToString("0.##", CultureInfo.InvariantCulture)})";

        /// <summary>Text of simple HTML (b, i, u, br): tags dropped, breaks kept.</summary>
        public static string PlainText(string html) =>
            WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", ""));

        // Keeps only the inline tags b, i, u and br of rich text; everything else is shown as text.
        static string SafeHtml(string html) =>
            Regex.Replace(WebUtility.HtmlEncode(html ?? ""), @"&lt;(/?)(b|i|u|br)\s*/?&gt;", "<$1$2>", RegexOptions.IgnoreCase);

        public static string Write(List<Page> pages)
        {
            var sb = new StringBuilder("<div class=\"dxr-document\">");
            for (int i = 0; i < pages.Count; i++)
            {
                var p = pages[i];
                sb.Append($"<div class=\"dxr-page\" data-page=\"{i + 1}\" style=\"position:relative;overflow:hidden;background:#fff;margin:0 auto 12px;box-shadow:0 0 4px #999;width:{N(p.Width)}px;height:{N(p.Height)}px\">");
                foreach (var b in p.Bricks) WriteBrick(sb, b);
                sb.Append("</div>");
            }
            return sb.Append("</div>").ToString();
        }

        static void WriteBrick(StringBuilder sb, Brick b)
        {
            var r = b.R;
            sb.Append($"<div style=\"position:absolute;box-sizing:border-box;left:{N(r.X)}px;top:{N(r.Y)}px;width:{N(r.Width)}px;height:{N(r.Height)}px;");
            if (b.Line != null)
            {
                sb.Append("\">").Append(LineSvg(b)).Append("</div>");
                return;
            }
            if (b.Back.A != 0) sb.Append("background:").Append(Color(b.Back)).Append(';');
            string bw = N(b.BorderWidth), bc = Color(b.BorderColor);
            foreach (var side in new[] { BorderSide.Left, BorderSide.Top, BorderSide.Right, BorderSide.Bottom })
                if ((b.Borders & side) != 0) sb.Append($"border-{side.ToString().ToLowerInvariant()}:{bw}px solid {bc};");
            if (b.Image != null)
            {
                sb.Append("\"><img alt=\"\" src=\"data:image/png;base64,").Append(Base64Png(b.Image)).Append("\" style=\"")
                  .Append(ImageCss(b.Sizing)).Append("\"/></div>");
                return;
            }
            var f = b.Font;
            string align = Horizontal(b.Align), valign = Vertical(b.Align);
            sb.Append($"display:flex;flex-direction:column;justify-content:{valign};overflow:hidden;");
            sb.Append($"padding:{N(b.Pad.Top)}px {N(b.Pad.Right)}px {N(b.Pad.Bottom)}px {N(b.Pad.Left)}px;");
            sb.Append($"font-family:'{f.Name}',Arial,sans-serif;font-size:{f.Size.ToString("0.##", CultureInfo.InvariantCulture)}pt;color:{Color(b.Fore)};text-align:{align};");
            if (f.Bold) sb.Append("font-weight:bold;");
            if (f.Italic) sb.Append("font-style:italic;");
            if (f.Underline) sb.Append("text-decoration:underline;");
            sb.Append(b.WordWrap ? "white-space:pre-wrap;word-wrap:break-word;" : "white-space:pre;");
            sb.Append("\"><div>");
            // Rich text keeps only b, i, u and br as real tags, and any other markup appears as
            // literal text. DevExpress's rich text control renders formatting beyond these tags.
            sb.Append(b.Html != null ? SafeHtml(b.Html) : WebUtility.HtmlEncode(b.Text ?? ""));
            sb.Append("</div></div>");
        }

        static string LineSvg(Brick b)
        {
            var l = b.Line;
            float w = b.R.Width * Px, h = b.R.Height * Px;
            string x1 = "0", y1 = "0", x2 = "0", y2 = "0";
            string W = w.ToString("0.##", CultureInfo.InvariantCulture), H = h.ToString("0.##", CultureInfo.InvariantCulture);
            string mw = (w / 2).ToString("0.##", CultureInfo.InvariantCulture), mh = (h / 2).ToString("0.##", CultureInfo.InvariantCulture);
            switch (l.LineDirection)
            {
                case LineDirection.Horizontal: y1 = y2 = mh; x2 = W; break;
                case LineDirection.Vertical: x1 = x2 = mw; y2 = H; break;
                case LineDirection.Slant: y1 = H; x2 = W; break;
                default: x2 = W; y2 = H; break;
            }
            string dash = l.LineStyle == DevExpress.Drawing.DXDashStyle.Solid ? "" : l.LineStyle == DevExpress.Drawing.DXDashStyle.Dot ? " stroke-dasharray=\"1,3\"" : " stroke-dasharray=\"6,3\"";
            return $"<svg width=\"{W}\" height=\"{H}\" style=\"display:block\"><line x1=\"{x1}\" y1=\"{y1}\" x2=\"{x2}\" y2=\"{y2}\" stroke=\"{Color(b.Fore)}\" stroke-width=\"{N(l.LineWidth)}\"{dash}/></svg>";
        }

        static string ImageCss(ImageSizeMode m)
        {
            switch (m)
            {
                case ImageSizeMode.StretchImage: return "width:100%;height:100%;object-fit:fill";
                case ImageSizeMode.ZoomImage: return "width:100%;height:100%;object-fit:contain";
                case ImageSizeMode.Squeeze: return "width:100%;height:100%;object-fit:scale-down";
                case ImageSizeMode.Cover: return "width:100%;height:100%;object-fit:cover";
                case ImageSizeMode.CenterImage: return "width:100%;height:100%;object-fit:none";
                default: return "";
            }
        }

        public static string Base64Png(Image image) => Convert.ToBase64String(PngBytes(image));

        public static byte[] PngBytes(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static string Horizontal(TextAlignment a) =>
            (a & (TextAlignment.TopCenter | TextAlignment.MiddleCenter | TextAlignment.BottomCenter)) != 0 ? "center"
            : (a & (TextAlignment.TopRight | TextAlignment.MiddleRight | TextAlignment.BottomRight)) != 0 ? "right"
            : (a & (TextAlignment.TopJustify | TextAlignment.MiddleJustify | TextAlignment.BottomJustify)) != 0 ? "justify" : "left";

        public static string Vertical(TextAlignment a) =>
            (a & (TextAlignment.MiddleLeft | TextAlignment.MiddleCenter | TextAlignment.MiddleRight | TextAlignment.MiddleJustify)) != 0 ? "center"
            : (a & (TextAlignment.BottomLeft | TextAlignment.BottomCenter | TextAlignment.BottomRight | TextAlignment.BottomJustify)) != 0 ? "flex-end" : "flex-start";
    }
}
