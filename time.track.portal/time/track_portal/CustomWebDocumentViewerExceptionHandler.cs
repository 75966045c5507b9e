/*
 * Logs each report-viewer exception and sends the client a fixed generic Portuguese message
 * instead of the exception text.
 */
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System;
using System.Web;

using time.track.utils;

namespace time.track_portal
{
    public class CustomWebDocumentViewerExceptionHandler : WebDocumentViewerExceptionHandler
    {
        public override string GetExceptionMessage(Exception ex)
        {
            Shared.Log.Error("WebDocumentViewer exception occurred.", ex);
            return "Ocorreu um erro ao gerar o relatório. Entre em contacto com o suporte.";
        }
    }
}
