using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using time.track.resources.Resources.Localization;
using DevExpress.Drawing;
using DevExpress.Web;
using System.Web.UI.WebControls.WebParts;
using DevExpress.XtraReports.Web;
using DevExpress.XtraPrinting;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

public partial class ReportAccessEvacuation {
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDevices;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxIncludeVisitors;
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
}
