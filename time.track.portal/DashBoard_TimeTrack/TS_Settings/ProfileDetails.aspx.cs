/*
 * Edits, creates or copies a role together with the set of functions linked to it. On first load
 * the tree gets one checkable node per function, whose Name holds the function Guid. When the
 * query string carries idCopy or idRoles, the role's fields are shown and its stored function
 * links are ticked. Saving checks the name, then either inserts a new role with one link per
 * ticked node (add or copy) or updates the role and applies the difference between ticked nodes
 * and the links in the database. Outcomes go through ShowAlertBox, which on success leads to
 * ProfileList.aspx.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic.Dtos;
using time.track.resources.Resources;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

namespace DashBoard_TimeTrack.TS_Settings
{
    public partial class ProfileDetails : BasePageExtended
    {
        #region Variables

        #region Generic

        /// <summary>
        /// Kept in session by the first load; it holds the function links the role had when the
        /// page was loaded, which tick the tree. The save diffs against the database instead.
        /// </summary>
        private List<FunctionDto> FunctionsOfProfile
        {
            // Filled only by BindProfile; on a new role it is never set on this page.
            get { return GetSessionValue<List<FunctionDto>>("FunctionsOfProfile"); }
            set { SetSessionValue("FunctionsOfProfile", value); }
        }


        #endregion

        #endregion

        #region Page

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
            {
                return;
            }

            // Controls and tree are built only on the first GET; on postbacks the ticked state of
            // the nodes comes back from the controls themselves.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Profile", "");

                loadLanguageResources();
                loadTreeProfile();
                // With neither idRoles nor idCopy the page opens empty as a new role.
                bool Add = Request.QueryString["idRoles"] == null;
                // idCopy is checked first, so with both parameters present the copy source is
                // bound. A value that isn't a Guid makes the Guid constructor throw.
                if (Request.QueryString["idCopy"] != null)
                {
                    var operationId = new Guid(Request.QueryString["idCopy"]);
                    // A Guid with no cached role binds nothing, because BindProfile ignores null.
                    BindProfile(TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == operationId));
                }
                else
                {

                    if (!Add)
                    {
                        var operationId = new Guid(Request.QueryString["idRoles"]);
                        BindProfile(TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == operationId));
                    }
                }


            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.Profiles);
            SetActiveMenuItems("ParentSettings", "Profiles");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Profile;
            ASPxLabelname.Text = time.track.resources.Resources.Localization.Resx.Name + ":";
            ASPxLabelDescription.Text = time.track.resources.Resources.Localization.Resx.Description + ":";
            ASPxLabel9.Text = time.track.resources.Resources.Localization.Resx.Profile + ":";
            ButtonAdd.Text = time.track.resources.Resources.Localization.Resx.Save;

            ASPxButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;
            ASPxCheckBoxOnlyIsData.Text = time.track.resources.Resources.Localization.Resx.SeeYourDataOnly;
        }

        /// <summary>
        /// Clearing first means a rebuild leaves every node unticked. The node text uses the
        /// resource string keyed by the function's Guid text when one exists, otherwise the stored
        /// name.
        /// </summary>
        private void loadTreeProfile()
        {
            ASPxTreeView1.Nodes.Clear();
            foreach (var item in TimeTrackLogic.Logic.AuxiliarTables.Functions)
            {
                var localizedName = item.Name;
                var locComponent = time.track.resources.Resources.Localization.Resx.ResourceManager.GetString(item.IdFunctions.ToString());
                if (locComponent != "" && locComponent != null)
                {
                    localizedName = locComponent;
                }
                var n = new TreeViewNode(localizedName, item.IdFunctions.ToString());
                ASPxTreeView1.Nodes.Add(n);
            }
        }

        #endregion

        #region Event Handlers

        protected void ASPxComboboxRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding the tree drops every tick, so the user's function choices are lost after
            // this event.
            this.loadTreeProfile();
        }

        #endregion

        #region BackEnd

        /// <summary>
        /// Nodes are matched by Name, the function Guid text; stored links whose function has no
        /// node are skipped.
        /// </summary>
        protected void BindProfile(RoleDto roleDto)
        {
            if (roleDto != null)
            {
                TextBoxName.Text = roleDto.Name;
                TextBoxDescription.Text = roleDto.Description;
                ASPxCheckBoxOnlyIsData.Checked = roleDto.OnlyIsData == 1;


                // Reads the links from the database rather than the cache, and keeps them in
                // session.
                FunctionsOfProfile = TimeTrackLogic.Logic.Database.GetFunctionListDto(roleDto.IdRoles);

                foreach (var function in FunctionsOfProfile)
                {
                    var node = ASPxTreeView1.Nodes.Find(x => x.Name == function.IdFunctions.ToString());
                    if (node != null)
                    {
                        node.Checked = true;
                    }
                }
            }
        }

        protected void ButtonSaveProfile_Click(object sender, EventArgs e)
        {
            try
            {
                var error = false;
                var idfields = "";
                TextBoxName.CssClass = "";
                // Only an exactly empty name fails; a name of spaces passes.
                if (TextBoxName.Text == "")
                {
                    idfields += "</br> - " + time.track.resources.Resources.Localization.Resx.Name;
                    TextBoxName.CssClass = "fieldBorderStyle";
                    error = true;
                }

                if (error)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.RequiredFields + ":" + idfields, "warning");
                    return;
                }

                // Add and Clone both lead to a new RoleDto. Only an edit, with idRoles present and
                // no idCopy, reuses the cached role found by id.
                bool Add = Request.QueryString["idRoles"] == null;

                var idRole = SharedUtils.GetGuid(Request.QueryString["idRoles"]);
                bool Clone = Request.QueryString["idCopy"] != null;
                var roleDto = Add || Clone ? new RoleDto() : AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRole);

                roleDto.Name = TextBoxName.Text;
                roleDto.Description = TextBoxDescription.Text;
                roleDto.OnlyIsData = ASPxCheckBoxOnlyIsData.Checked ? 1 : 0;

                if (Add || Clone)
                {
                    // Link rows are inserted only after the role insert reports success, and use
                    // roleDto.IdRoles as it stands once AddRoleDto returns.
                    if (TimeTrackLogic.Logic.Database.AddRoleDto(roleDto))
                    {
                        foreach (var item in ASPxTreeView1.Nodes.Where(x => x.Checked).ToList())
                        {
                            var roleFunction = new FunctionRoleDto()
                            {
                                IdFunctions = new Guid(item.Name),
                                IdRoles = roleDto.IdRoles
                            };
                            TimeTrackLogic.Logic.Database.AddFunctionRoleDto(roleFunction);

                        }

                        // The new role is added to the cached list so ProfileList shows it without
                        // a reload.
                        TimeTrackLogic.Logic.AuxiliarTables.Roles.Add(roleDto);


                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.PermissionsAddedWithSuccess, "success", "ProfileList.aspx");
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddingNewPermissions, "error");
                    }
                }
                else
                {

                    if (TimeTrackLogic.Logic.Database.UpdateRoleDto(roleDto))
                    {

                        // The diff is against the role's current function links in the database.
                        var idsSelected = new HashSet<Guid>(TimeTrackLogic.Logic.Database.GetFunctionListDto(roleDto.IdRoles).Select(b => b.IdFunctions));
                        // Functions checked in ASPxTreeView that are not associated with the role
                        var idsToAdd = ASPxTreeView1.Nodes
                            .Where(x => x.Checked && !idsSelected.Contains(new Guid(x.Name)))
                            .Select(x => new Guid(x.Name))
                            .ToList();

                        // Functions not checked in ASPxTreeView but associated with the role
                        var idsToRemove = ASPxTreeView1.Nodes
                            .Where(x => !x.Checked && idsSelected.Contains(new Guid(x.Name)))
                            .Select(x => new Guid(x.Name))
                            .ToList();

                        // Add newly checked functions to the role
                        foreach (var idFunction in idsToAdd)
                        {
                            var roleFunction = new FunctionRoleDto()
                            {
                                IdFunctions = idFunction,
                                IdRoles = roleDto.IdRoles
                            };
                            TimeTrackLogic.Logic.Database.AddFunctionRoleDto(roleFunction);
                        }

                        // Remove functions that are no longer checked
                        if (idsToRemove.Count > 0)
                        {
                            // The full link table is loaded once, only when something must be
                            // removed. The row is then picked by function and role so its own
                            // IdFunctionsRoles key can be deleted.
                            var lstFunctionsRoles = TimeTrackLogic.Logic.Database.GetAllFunctionRoleDto();

                            foreach (var idFunction in idsToRemove)
                            {
                                // Find the FunctionRol entry that matches both the function and role
                                var functionRoleToDelete = lstFunctionsRoles.FirstOrDefault(x => x.IdFunctions == idFunction && x.IdRoles == roleDto.IdRoles);

                                if (functionRoleToDelete != null)
                                {
                                    // Delete the entry
                                    TimeTrackLogic.Logic.Database.DeleteFunctionRoleDto(functionRoleToDelete.IdFunctionsRoles);
                                }
                            }
                        }


                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.PermissionSuccessfullyUpdated, "success", "ProfileList.aspx");

                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.FailedToUpdatePermissions, "error");
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from a role that is not cached, is logged here and
                // no alert is shown.
                time.track.utils.Shared.Log.Error("Erro in updating role: " + ex);
            }

        }

        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Users/ProfileList.aspx");
        }

        #endregion
    }
}
