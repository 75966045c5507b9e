/*
 * Lists every cached role except the admin role in ASPxGridView1. It handles the grid's delete,
 * inline update and validation events against both the database and the cached
 * AuxiliarTables.Roles list. The grid is rebound on every request, and new, copy and edit
 * navigation lead to ProfileDetails.aspx with the matching query string.
 */
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources;
using time.track.resources.Resources;
using time.track.logic.Dtos;
using DevExpress.Web.Data;
using time.track.logic;
using TimeLogic;
using DevExpress.Web.ASPxTreeList;
using log4net;
using time.track.utils;

namespace DashBoard_TimeTrack.TS_Settings
{
    public partial class ProfileList : BasePageExtended
    {
        #region Page

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();
                
                // Register Audit
                AddViewPageAudit("Profiles", "");
            }
            
            // Bound on postbacks and callbacks too, so the grid has its data source when its
            // events run.
            BindGridView();

            // Define parâmetros de navegação para edição usando JSProperties
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ProfileDetails.aspx?idRoles=";
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.Profiles);
            SetActiveMenuItems("ParentSettings", "Profiles");
            ButtonNew.Text = time.track.resources.Resources.Localization.Resx.New;
            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Profiles;
            
            // Apply language translations to grid columns
            ConfigureGridResources(ASPxGridView1);
        }

#endregion

        protected void ButtonNew_Click1(object sender, EventArgs e)
        {
            Response.Redirect("~/Users/ProfileDetails.aspx");
        }

        #region Functions
        private void BindGridView()
        {
            // The admin role is filtered out, so it can't be edited, copied or deleted from this
            // grid.
            ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Roles.Where(x => x.IdRoles != time.track.logic.Oids.idRolesAdmin).ToList();
            ASPxGridView1.KeyFieldName = "IdRoles";
            ASPxGridView1.DataBind();
        }

#endregion

        protected void ImageButtonCopy_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // The command argument becomes idCopy, which ProfileDetails binds as the source of a
            // new role.
            Response.Redirect("~/Users/ProfileDetails.aspx?idCopy=" + e.CommandArgument.ToString());
        }

        #region GridView Events

        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // The grid's own delete is cancelled; the work happens here and the result reaches the
            // client through cpAlertIcon and cpAlertMessage.
            e.Cancel = true;
            Guid id;
            // A key that doesn't parse, or a role not in the cache, sets no alert properties.
            if (Guid.TryParse(e.Keys["IdRoles"].ToString(), out id))
           {
            var roleToDelete = AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id);
            if (roleToDelete != null)
            {
                // Roles flagged System are refused before any database call.
                if (roleToDelete.System)
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.YouCannotDeleteSystemProfiles;
                    return;
                }
                if (TimeTrackLogic.Logic.Database.DeleteRoleDto(id))
                    {
                        ASPxGridView1.JSProperties["cpAlertIcon"] = "success";
                        ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.SuccessfullyDeleteService;
                        // The role is removed from the cache and the grid rebound only after the
                        // database delete succeeds.
                        AuxiliarTables.Roles.Remove(roleToDelete);
                        BindGridView();
                    }
                    else
                    {
                        ASPxGridView1.JSProperties["cpAlertIcon"] = "error";
                        ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.ErrorDeleteService;
                    }
                }
            }
        }
        
        protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // Casts the key directly, unlike the delete handler's TryParse.
            Guid id = (Guid)e.Keys["IdRoles"];
            var roleToUpdate = AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id);
            if (roleToUpdate != null)
            {
                roleToUpdate.Name = e.NewValues["Name"].ToString();
                // A missing description is stored as an empty string, not null.
                roleToUpdate.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;
                TimeTrackLogic.Logic.Database.UpdateRoleDto(roleToUpdate);
            }
            // Cancelling and closing the editor after the save means the grid never applies the
            // edit itself. It is rebound from the cache whatever UpdateRoleDto returns.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            BindGridView();
        }
        protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            // Name is the only column required before the update handler runs.
            ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" });
        }

        #endregion
    }

}
