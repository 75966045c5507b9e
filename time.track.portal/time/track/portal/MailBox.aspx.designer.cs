namespace time.track.portal
{
    public partial class MailBox
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected DevExpress.Web.ASPxImage PageHeaderImage;

        protected DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowReaded;

        protected DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
