/*
 * Serves as the master page for popup pages. On every request that has a TimeTrack object in
 * session, it shows or hides the three brand literals from that object's brand flags. On the first
 * request only, it fills the confirmation-dialog literals (approve, unapprove, delete, refuse,
 * yes, no, confirm, cancel) with localized text from Resx. Without the session object nothing is
 * set. Any exception is logged rather than thrown, so the popup still renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using time.track.resources.Resources.Localization;
using TimeLogic;
using time.track.utils;

public partial class Popups : System.Web.UI.MasterPage
{
    #region Controls

    protected global::DashBoard_TimeTrack.PageComponents.SeoMeta SeoMeta;
    protected global::System.Web.UI.WebControls.Literal LiteralBrandAccess;
    protected global::System.Web.UI.WebControls.Literal LiteralBrandNexus;
    protected global::System.Web.UI.WebControls.Literal LiteralBrandCasulo;
    protected global::System.Web.UI.WebControls.Literal litApproveQuestion;
    protected global::System.Web.UI.WebControls.Literal litDisapproveQuestion;
    protected global::System.Web.UI.WebControls.Literal litDeleteQuestion;
    protected global::System.Web.UI.WebControls.Literal litRefuseQuestion;
    protected global::System.Web.UI.WebControls.Literal litYes;
    protected global::System.Web.UI.WebControls.Literal litNo;
    protected global::System.Web.UI.WebControls.Literal litConfirm;
    protected global::System.Web.UI.WebControls.Literal litCancel;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

    #endregion
    /// <summary>
    /// Each question or button property returns the current Resx string. InitializePage copies
    /// these values into the matching literals.
    /// </summary>
    public string ApproveQuestion
    {
        get { return Resx.WantApproveSelectedRecords; }
    }

    public string DisapproveQuestion
    {
        get { return Resx.AreYouSureYouWantToUnapproveTheSelectedRecords; }
    }

    public string DeleteQuestion
    {
        get { return Resx.WantDeleteSelectedRecords; }
    }

    public string RefuseQuestion
    {
        get { return Resx.YouWillFailTheRequestForMissingIntendsToContinue; }
    }

    public string Yes
    {
        get { return Resx.Yes; }
    }

    public string No
    {
        get { return Resx.No; }
    }

    public string Confirm
    {
        get { return Resx.Confirm; }
    }

    public string Cancel
    {
        get { return Resx.Cancel; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session object, brands and dialog texts are all left as declared in the markup.
        if (Session["timeTrackLogic"] == null)
            return;

        try
        {
            TimeLogic.TimeTrack TimeTrackLogic = (TimeLogic.TimeTrack)Session["timeTrackLogic"];

            // Brand visibility is applied on every request, postbacks included, before the detail
            // checks below.
            LiteralBrandAccess.Visible = TimeTrackLogic.AccessBrand;
            LiteralBrandNexus.Visible = TimeTrackLogic.NexusBrand;
            LiteralBrandCasulo.Visible = TimeTrackLogic.CasuloBrand;

            // The dialog texts are filled only when employee details carry a header name and a
            // footer application is set; otherwise the method stops here with the brands already
            // applied.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null || TimeTrackLogic.Logic.EmployeeDetails.HeaderName == null || TimeTrackLogic.FooterApplication == null) return;

            // The literals are written only on the first request; postbacks keep whatever the
            // controls restore themselves.
            if (!IsPostBack)
            {
                InitializePage();
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Erro ao carregar a MasterPage", ex);
        }
    }

    private void InitializePage()
    {
        litApproveQuestion.Text = ApproveQuestion;
        litDisapproveQuestion.Text = DisapproveQuestion;
        litDeleteQuestion.Text = DeleteQuestion;
        litRefuseQuestion.Text = RefuseQuestion;
        litYes.Text = Yes;
        litNo.Text = No;
        litConfirm.Text = Confirm;
        litCancel.Text = Cancel;
    }
}
