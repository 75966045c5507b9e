// Stand-in for the DevExpress web controls: printing texts the grid exporter's header and footer use (not in stubs/DevExpress/Reports).
namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId { PageFooter_Center_CreateInfo, PageFooter_Right_Date }

    /// <summary>Header/footer texts; the exporter replaces [Date Printed] and [Time Printed] when it writes them.</summary>
    public static class PreviewLocalizer
    {
        public static string GetString(PreviewStringId id) =>
            id == PreviewStringId.PageFooter_Center_CreateInfo ? "[Date Printed] [Time Printed]" : "[Date Printed]";
    }
}
