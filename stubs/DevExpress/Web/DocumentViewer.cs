// Stand-in for the DevExpress web controls: ASPxWebDocumentViewer shows a report as HTML and downloads it as PDF or XLSX.
using System;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.WebDocumentViewer;

namespace DevExpress.XtraReports.Web.WebDocumentViewer
{
    /// <summary>Turns an error raised while building a report into the message the viewer shows.</summary>
    public class WebDocumentViewerExceptionHandler
    {
        public virtual string GetExceptionMessage(Exception ex) => ex.Message;
    }

    public static class DefaultWebDocumentViewerContainer
    {
        internal static WebDocumentViewerExceptionHandler ExceptionHandler = new WebDocumentViewerExceptionHandler();
        public static void Register<TService, TImplementation>() where TImplementation : TService, new()
        {
            if (typeof(TService) == typeof(WebDocumentViewerExceptionHandler))
                ExceptionHandler = (WebDocumentViewerExceptionHandler)(object)new TImplementation();
        }
    }
}

namespace DevExpress.XtraReports.Web
{
    /// <summary>A report handed to the viewer.</summary>
    public class CachedReportSourceWeb
    {
        public CachedReportSourceWeb(XtraReport report) { Report = report; }
        public XtraReport Report { get; }
    }

    /// <summary>
    /// Renders the opened report's pages as HTML; the report is kept in the application cache so the
    /// PDF and XLSX links of a later postback can export it.
    /// </summary>
    public class ASPxWebDocumentViewer : ASPxWebControl, IPostBackEventHandler
    {
        XtraReport report;

        public void OpenReport(CachedReportSourceWeb source) => OpenReport(source.Report);

        public void OpenReport(XtraReport report)
        {
            this.report = report;
            var key = "dxviewer:" + Guid.NewGuid().ToString("N");
            HttpRuntime.Cache.Insert(key, report, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            ViewState["key"] = key;
        }

        XtraReport Report => report ?? (ViewState["key"] is string k ? HttpRuntime.Cache[k] as XtraReport : null);

        public void RaisePostBackEvent(string arg)
        {
            var r = Report;
            if (r == null || (arg != "pdf" && arg != "xlsx")) return;
            var ms = new MemoryStream();
            if (arg == "pdf") r.ExportToPdf(ms); else r.ExportToXlsx(ms);
            var resp = Page.Response;
            resp.Clear();
            resp.ContentType = arg == "pdf" ? "application/pdf" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            resp.AddHeader("Content-Disposition", "attachment; filename=\"" + (string.IsNullOrEmpty(r.Name) ? "report" : r.Name) + "." + arg + "\"");
            resp.BinaryWrite(ms.ToArray());
            resp.Flush();
            HttpContext.Current.ApplicationInstance.CompleteRequest();
            resp.SuppressContent = true;
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            var r = Report;
            if (r == null) return;
            string html;
            try { html = r.ExportToHtmlString(); }
            catch (Exception ex) { html = "<div class=\"dxrd-error\">" + WebHelpers.Enc(DefaultWebDocumentViewerContainer.ExceptionHandler.GetExceptionMessage(ex)) + "</div>"; }
            w.Write("<div class=\"dxrd-toolbar\"><a href=\"#\" onclick=\"" + WebHelpers.Enc(PostBackRef("pdf")) + ";return false;\">PDF</a> | <a href=\"#\" onclick=\""
                + WebHelpers.Enc(PostBackRef("xlsx")) + ";return false;\">XLSX</a> | <a href=\"#\" onclick=\"window.print();return false;\">Print</a></div>");
            w.Write(html);
        }
    }
}
