/*
 * Lists the signed-in employee's mailbox messages and lets the user mark one as read. The list is
 * loaded from the database into session state on the first request, when the show-read checkbox
 * changes, and after a message is marked read. Other postbacks and callbacks only rebind the grid
 * from that cached list. Each data row shows its read button only while the message is unread.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.utils;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track.portal
{
    public partial class MailBox : BasePageExtended
    {
        #region Properties
        /// <summary>
        /// Kept in session so callbacks can rebind the grid without a new query; it does not change
        /// until LoadGrid runs again.
        /// </summary>
        public List<MailBoxDto> MailBoxList
        {
            get { return GetSessionValue<List<MailBoxDto>>("MailBoxList"); }
            set { SetSessionValue("MailBoxList", value); }
        }
        #endregion

        #region Methods
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, null))
                return;

            loadLanguageResources();

            // The first GET audits the view and queries; any later request just rebinds the cached
            // list.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MailBox");

                LoadGrid();
            }
            else
            {
                BindGridView();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.MailBox);
            SetActiveMenuItems("ParentTime", "MailBox");

            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resources.Localization.Resx.MailBox;
            ASPxCheckBoxShowReaded.Text = Resources.Localization.Resx.ShowMessagesRead;
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = MailBoxList;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Metodo para fazer load ao MailBox
        /// </summary>
        private void LoadGrid()
        {
            // The checkbox value goes into the query, so read messages are listed only while it is
            // checked.
            MailBoxList = Database.GetMailBoxListDtoByEmployee(this.EmployeeDetails.Employee.IdEmployees, ASPxCheckBoxShowReaded.Checked);
            BindGridView();
        }

        protected void ButtonReaded_Command(object sender, CommandEventArgs e)
        {
            Guid idParse;

            // A command argument that is not a Guid, or an id not found in the cached list, is
            // ignored and nothing is updated.
            if (Guid.TryParse(e.CommandArgument.ToString(), out idParse))
            {
                var c = MailBoxList.FirstOrDefault(x => x.IdMailBox == idParse);

                if (c != null)
                {
                    // The cached item is marked read and saved, then the list is queried again;
                    // with read messages hidden, the message drops out of the grid.
                    c.Readed = 1;

                    Database.UpdateMailBoxDto(c);

                    LoadGrid();
                }
            }
        }

        protected void ASPxCheckBoxShowReaded_CheckedChanged(object sender, EventArgs e)
        {
            LoadGrid();
        }
        #endregion

        protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
        {
            var button = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Readed"], "ButtonReaded");

            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            e.Row.Height = Unit.Pixel(34);

            // Rows whose Readed value is 1 hide the read button; any other value shows it.
            if (SharedUtils.GetInt(e.GetValue("Readed")) == 1)
            {
                button.Visible = false;
            }
            else
            {
                button.Visible = true;
            }
        }
    }
}
