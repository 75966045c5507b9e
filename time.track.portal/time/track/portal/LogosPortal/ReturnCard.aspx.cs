/*
 * Looks up the unreturned cards for a typed card number and marks them returned. A query-string
 * option picks the access check, breadcrumb and menu. The Consult button fills a session-held list
 * that the grid binds to. Postbacks and callbacks rebind from that list. The Return button
 * processes every row of that list and then repeats the lookup.
 */
using DevExpress.Web;
using System.Collections.Generic;
using System.IO;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.utils;
using FileInfo = System.IO.FileInfo;
using DevExpress.Web.Data;
using System.Security.Cryptography.X509Certificates;
using System.Data.SqlTypes;
using static time.track.logic.Dtos.VisitorGroupAccessDto;
using Shared = time.track.utils.Shared;

namespace time.track.portal.LogosPortal
{
    public partial class ReturnCard : BasePageExtended
    {
        #region "Properties"
        /// <summary>
        /// Set on each Page_Load from the "option" query value before any other method reads it.
        /// </summary>
        private string option;
        public List<ReturnCardDto> ReturnCardList
        {
            get { return GetSessionValue<List<ReturnCardDto>>("ReturnCardList"); }
            set { SetSessionValue("ReturnCardList", value); }
        }
        #endregion

        #region "Page_Load"
        void Page_Load(object sender, EventArgs e)
        {
            // A missing option becomes "1".
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
            // "1" maps to the visitors function and "2" to the sport function. Any other value,
            // e.g. "3", maps to access-control schedules, and isValid is then true with no licence
            // check.
            var idFunctionality = option == "1" ? Oids.idFunctionsPortalAccessVisitorsReturnCard : option == "2" ? Oids.idFunctionsPortalAccessSportReturnCard : Oids.idFunctionsPortalAccessAccessControlSchedules;
            var isValid = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true 
                        : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true : true;
            // Denied access returns before resources load or the grid binds.
            if (!ValidateUserAccess(idFunctionality, isValid))
            {
                return;
            }

            loadLanguageResources();

            // The first request only records the audit and leaves the grid unbound. Later
            // postbacks and grid callbacks rebind from the session list so the grid has data.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReturnCard", "");
            }
            else
            {
                BindGridView();
            }
        }
        #endregion

        #region "BindGridView"
        private void BindGridView()
        {
            ASPxGridView1.DataSource = ReturnCardList;
            ASPxGridView1.DataBind();
        }
        #endregion

        #region "loadLanguageResources"

        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = Resx.ReturnCard;

            // For options other than "1" and "2", the breadcrumb and active menu are left
            // unchanged.
            if (option == "1")
            {
                UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentVisitors", "VisitorsReturnCard");
            }
            else if (option == "2")
            {
                UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentSport", "SportReturnCard");
            }

            ASPxButtonConsult.Text = Resx.Consult;
        }
        #endregion

        #region "Events"

        #region Click
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetData();
        }

        #region "GetData"
        private void GetData()
        {
            try
            {
                // Empty or whitespace-only input warns and leaves the session list as it was.
                if (ASPxTextBoxCardNumber.Text.Trim() == string.Empty)
                {
                    ShowAlertBox(Resx.YouHaveToFillInTheNumber, "warning", "");
                    return;
                }

                // The query gets the untrimmed text, and its result replaces the session list.
                ReturnCardList = TimeTrackLogic.Logic.Database.GetVisitorUnreturnedCard(ASPxTextBoxCardNumber.Text);

                // The session now holds the empty list, so later postbacks bind an empty grid.
                if (ReturnCardList.Count == 0)
                {
                    ShowAlertBox("O cartão não está associado a nenhum visitante!", "Warning", "");
                    return;
                }

                BindGridView();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the user gets no alert for them.
                Shared.Log.Error("", ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Acts on the last consulted list in session, not on the current textbox value. Does
        /// nothing when that list is null or empty.
        /// </summary>
        protected void ASPxButtonReturn_Click(object sender, EventArgs e)
        {
            if (ReturnCardList != null && ReturnCardList.Count > 0)
            {
                foreach (var row in ReturnCardList)
                {
                    // Both records are read before any change is made for this row. Each may be
                    // null and is then skipped below.
                    var visitorDto = Database.GetVisitorDto(row.IdVisitor);
                    var visitorCardRequisitionDto = Database.GetVisitorCardRequisitionDto(row.IdVisitorCardRequisition);

                    // Desassociar o visitante ao processo
                    if (ASPxCheckBoxDisassociateVisitor.Checked)
                    {
                        Database.DeleteVisitorAssociationByVisitor(row.IdVisitor);
                    }

                    // Remover o user do dispositivo
                    if (ASPxCheckBoxRemoveFromDevice.Checked)
                    {
                        // One delete-users command is queued per device holding this visitor, with
                        // the visitor number as its parameter. The visitor's door assignments are
                        // then removed.
                        var devices = TimeTrackLogic.Logic.Database.GetVisitorInDeviceListDtoByVisitor(row.IdVisitor);

                        foreach (var device in devices)
                        {
                            TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(device.IdDevices, Oids.idCommandsDeleteUsers, string.Format("Eliminar utilizador número {0} do terminal", row.Number), row.Number.ToString());
                        }

                        TimeTrackLogic.Logic.Database.DeleteVisitorDoorByVisitor(row.IdVisitor);
                    }

                    // The card requisition link is cleared whether or not the visitor is also
                    // disabled.
                    if (visitorDto != null)
                    {
                        // Desativar o visitante
                        if (ASPxCheckBoxDisableVisitor.Checked)
                        {
                            visitorDto.Active = false;
                        }

                        visitorDto.IdVisitorCardRequisition = null;
                        TimeTrackLogic.Logic.Database.UpdateVisitorDto(visitorDto);
                    }

                    if (visitorCardRequisitionDto != null)
                    {
                        // Definir a data de retorno do cartão
                        visitorCardRequisitionDto.ReturnDate = DateTime.Now;
                        // The return date is the server's local time.
                        Database.UpdateVisitorCardRequisitionDto(visitorCardRequisitionDto);
                    }
                }

                ShowAlertBox(Resx.ReturnCompletedSuccessfully, "s", "");
                // Re-runs the lookup with the current textbox value. If no unreturned card
                // remains, the warning alert follows the success alert, and the session list
                // becomes empty.
                GetData();
            }
        }
        #endregion
    }
}
