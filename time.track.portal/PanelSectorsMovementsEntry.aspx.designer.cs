public partial class PanelSectorsMovementsEntry
{
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTaskText;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelTask;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
}
