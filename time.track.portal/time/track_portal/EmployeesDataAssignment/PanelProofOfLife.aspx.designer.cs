namespace time.track_portal.EmployeesDataAssignment
{
	public partial class PanelProofOfLife
	{
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::DevExpress.Web.ASPxButton ButtonSave;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelDateNextProofOfLife;
		protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditDateNextProofOfLife;
	}
}
