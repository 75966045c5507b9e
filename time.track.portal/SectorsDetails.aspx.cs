/*
 * Lets a user create or edit one sector: its number, name, active and last-sector flags, code,
 * assigned machines and dependent sectors. Page_Load reads the sector id from the query string,
 * where "-1" means a new sector. On the first request it either fills the form through BindDetails
 * or proposes the next number and builds empty check lists through LoadCheckList. ButtonAdd_Click
 * rejects a number already held by another sector, saves the sector, replaces its machine and
 * dependency links with the checked items, writes a system audit entry and shows an alert.
 * idSectors is shared by all of these methods and must be set before any of them runs.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class TaskManagement_SectorsDetails : BasePageExtended
{
	/// <summary>
	/// Sector id as text, where "-1" marks a new sector and is compared as a string throughout.
	/// Each request's page instance starts at "-1" and takes the query-string value when one is
	/// given.
	/// </summary>
	public string idSectors = "-1";

	protected void Page_Load(object sender, EventArgs e)
	{
		try
		{
			// Stops the request when access to the task management module is refused; the
			// null-conditional chain passes null instead of throwing when the licence objects are
			// missing.
			if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
			{
				return;
			}

			try
			{
                // Without this parameter idSectors keeps "-1" and the page works in add mode.
                if (Request.QueryString["idSectors"] != null)
				{
					idSectors = Request.QueryString["idSectors"].ToString();
				}
			}
			catch (Exception ex)
			{
				// Any failure reading the parameter falls back to add mode.
				Log.Error("Error getting idSectors to add data to form: ", ex);
				idSectors = "-1";
			}

			// Labels are localized on every request, postbacks included, ahead of the first-load
			// branch.
			loadLanguageResources();

			// Form values are filled only on the first request, so the user's edits survive
			// postbacks such as the save click.
			if (!IsCallback && !IsPostBack)
			{
				// log visualização da página
				AddViewPageAudit("Sectors", "");

				if (idSectors != "-1")
				{
					BindDetails(idSectors);
                }
                else
                {
                    // Proposes the number after lastNumber, e.g. 7 when lastNumber is 6;
                    // ButtonAdd_Click still checks it for duplicates.
                    ASPxSpinEditNumber.Value = lastNumber + 1;
                    LoadCheckList();
                }
			}
		}
		catch (Exception ex)
		{
			Log.Error(ex.Message, ex);
		}
	}

	/// <summary>
	/// Rebuilds both check lists from scratch. Machines come from GetMachinesNotInSectors for the
	/// current sector. Sectors come from GetSectorsNotDependent and are shown as "number - name",
	/// for example "3 - Cutting", with the sector id as value. All items end up unchecked;
	/// BindDetails ticks the saved ones afterwards.
	/// </summary>
	private void LoadCheckList()
    {
        ASPxCheckBoxListMachines.Items.Clear();

        DataTable dt = TimeTrackLogic.Logic.DbMethods.GetMachinesNotInSectors(idSectors);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ASPxCheckBoxListMachines.Items.Add(dt.Rows[i]["name"].ToString(), dt.Rows[i]["idMachines"].ToString());
        }

        ASPxCheckBoxListMachines.TextField = "name";
        ASPxCheckBoxListMachines.ValueField = "idMachines";
        ASPxCheckBoxListMachines.DataBind();
        ASPxCheckBoxListMachines.UnselectAll();

        ASPxCheckBoxSectorsDependent.Items.Clear();

        DataTable dtSectorsNotDependent = TimeTrackLogic.Logic.DbMethods.GetSectorsNotDependent(idSectors);
		for (int j = 0; j < dtSectorsNotDependent.Rows.Count; j++)
		{
			// Leaves out the sector being edited so it cannot be picked as dependent on itself; in
			// add mode no row matches "-1".
			if (idSectors != dtSectorsNotDependent.Rows[j]["idSectors"].ToString())
			{
				ASPxCheckBoxSectorsDependent.Items.Add(dtSectorsNotDependent.Rows[j]["number"].ToString() 
					+ " - " + dtSectorsNotDependent.Rows[j]["name"].ToString(), dtSectorsNotDependent.Rows[j]["idSectors"].ToString());
			}
		}

        ASPxCheckBoxSectorsDependent.TextField = "name";
        ASPxCheckBoxSectorsDependent.ValueField = "idSectors";
        ASPxCheckBoxSectorsDependent.DataBind();
        ASPxCheckBoxSectorsDependent.UnselectAll();

    }

    /// <summary>
    /// The idMachines argument receives the sector id from Page_Load. The sector row goes into
    /// dtSector. The check lists are built before any selection so there are items to match, and
    /// the form fields are copied from the first row when one exists.
    /// </summary>
    private void BindDetails(string idMachines)
    {
        dtSector = TimeTrackLogic.Logic.DbMethods.GetSectors(idMachines, -1);

        LoadCheckList();

        if (dtSector != null && dtSector.Rows.Count > 0)
        {
            ASPxTextBoxName.Text = dtSector.Rows[0]["name"].ToString();
            ASPxCheckBoxActive.Checked = Convert.ToBoolean(dtSector.Rows[0]["active"]);
            ASPxSpinEditNumber.Value = Convert.ToInt32(dtSector.Rows[0]["number"]);
            ASPxCheckBoxLastSector.Checked = Convert.ToBoolean(dtSector.Rows[0]["lastSector"]);
            ASPxTextBoxCode.Text = dtSector.Rows[0]["codeEticadata"].ToString();
        }


        ASPxCheckBoxListMachines.UnselectAll();

        // Ticks each machine linked to this sector by scanning the list for a matching value. Ids
        // with no list item are ignored, and the break stops at the first match.
        DataTable dtMachines = TimeTrackLogic.Logic.DbMethods.GetSectorsMachines(idSectors);
        if (dtMachines != null && dtMachines.Rows.Count > 0)
        {
            for (int i = 0; i < dtMachines.Rows.Count; i++)
            {
                string machineId = dtMachines.Rows[i]["idMachines"].ToString();

                for (int iMachines = 0; iMachines < ASPxCheckBoxListMachines.Items.Count; iMachines++)
                {
                    if (ASPxCheckBoxListMachines.Items[iMachines].Value.ToString() == machineId)
                    {
                        ASPxCheckBoxListMachines.Items[iMachines].Selected = true;
                        break;
                    }
                }
            }
        }

        ASPxCheckBoxSectorsDependent.UnselectAll();

        // Dependent links are matched on idSectorsMain, so an item is ticked when its sector id
        // appears in that column of the rows returned for this sector.
        DataTable dtSectorsDependent = TimeTrackLogic.Logic.DbMethods.GetSectorsDependent(idSectors);
        if (dtSectorsDependent != null && dtSectorsDependent.Rows.Count > 0)
        {
            for (int i = 0; i < dtSectorsDependent.Rows.Count; i++)
            {
                string idSectorsMain = dtSectorsDependent.Rows[i]["idSectorsMain"].ToString();

                for (int iMachines = 0; iMachines < ASPxCheckBoxSectorsDependent.Items.Count; iMachines++)
                {
                    if (ASPxCheckBoxSectorsDependent.Items[iMachines].Value.ToString() == idSectorsMain)
                    {
                        ASPxCheckBoxSectorsDependent.Items[iMachines].Selected = true;
                        break;
                    }
                }
            }
        }
    }

    private void loadLanguageResources()
	{
        UpdateBreadcrumbText(Resx.TaskManagement, Resx.Sectors);
		SetActiveMenuItems("ParentTaskManagement", "Sectors");

        PageHeaderLabel.Text = Resx.Sectors;
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;
        ASPxLabelName.Text = Resx.Name + ":";
        ASPxLabelNumber.Text = Resx.Number + ":";
        ASPxCheckBoxActive.Text = Resx.ActiveM;
        ASPxCheckBoxLastSector.Text = Resx.LastSector;
        ASPxLabelSectorsDependent.Text = Resx.DependentSectors + ":";
        ASPxLabelMachines.Text = Resx.Machines + ":";
        ASPxLabelCode.Text = Resx.Code + ":";
    }

    /// <summary>
    /// Saves the form, and the order matters. The duplicate-number check runs first. isAddOp is
    /// captured before idSectors may be overwritten with the new id. Link rows are written only
    /// once a real id is known.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
	{
		try
		{
            string result = "-1";
            string nameSector = ASPxTextBoxName.Text;
            int number        = Convert.ToInt32(ASPxSpinEditNumber.Value);
            
            //verificar se existe outro setor com o mesmo número
            DataTable dtNumber = TimeTrackLogic.Logic.DbMethods.GetSectors("", number);
            // Only the first row is compared. The save is refused when that row belongs to a
            // different sector, while finding the sector itself while editing is allowed.
            if (dtNumber != null && dtNumber.Rows.Count > 0 && dtNumber.Rows[0]["idSectors"].ToString() != idSectors)
            {
                ShowAlertBox(Resx.TheChosenNumberIsAlreadyAssociatedWithAnotherSectorChooseAnotherOne, "Warning", "");
                return;
            }

            bool isAddOp = idSectors == "-1";

            // Returns the sector id, or "-1" when saving failed, which later selects the error
            // message.
            result = TimeTrackLogic.Logic.DbMethods.AddOrUpdateSectors(idSectors, number, nameSector, ASPxCheckBoxActive.Checked, ASPxCheckBoxLastSector.Checked, ASPxTextBoxCode.Text);
            
            // On update, the existing machine and dependency links are deleted first so the
            // checked items below fully replace them instead of adding to them.
            if (idSectors == "-1")
            {
                // On add, the returned id becomes the key for the link rows below; if the save
                // failed it stays "-1" and no links are written.
                idSectors = result;
            }
            else
            {
                //apaga as máquinas
                TimeTrackLogic.Logic.DbMethods.DeleteSectorsMachines(idSectors);

                //apaga os setores dependentes
                TimeTrackLogic.Logic.DbMethods.DeleteSectorsDependent(idSectors);
            }

            if (idSectors != "-1")
            {
                // A failure while adding links is only logged; the success alert below still
                // appears when the sector itself was saved.
                try
                {
                    for (int i = 0; i < ASPxCheckBoxListMachines.SelectedItems.Count; i++)
                    {
                        TimeTrackLogic.Logic.DbMethods.AddSectorsMachines(idSectors, ASPxCheckBoxListMachines.SelectedItems[i].Value.ToString());
                    }

                    for (int i = 0; i < ASPxCheckBoxSectorsDependent.SelectedItems.Count; i++)
                    {
                        // Note the argument order: the checked sector's id first, this sector's id
                        // second.
                        TimeTrackLogic.Logic.DbMethods.AddSectorsDependent(ASPxCheckBoxSectorsDependent.SelectedItems[i].Value.ToString(), idSectors);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("", ex);
                }
            }

            // Add and update write the same audit texts in four languages, built from the
            // SectorArgs resource with the sector name. They differ only in the audit identifier
            // and the success message.
            if (result != "-1")
            {
                if (isAddOp)
                {
                    string textPT = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "PT"), nameSector);
                    string textEN = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "EN"), nameSector);
                    string textFR = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "FR"), nameSector);
                    string textES = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "ES"), nameSector);
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", textPT, textEN, textFR, textES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox("Setor adicionado com sucesso!", "Success", "");
                }
                else
                {
                    string textPT = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "PT"), nameSector);
                    string textEN = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "EN"), nameSector);
                    string textFR = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "FR"), nameSector);
                    string textES = string.Format(time.track.logic.Shared.Rm_GetString("SectorArgs", "ES"), nameSector);
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", textPT, textEN, textFR, textES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox("Setor atualizado com sucesso!", "Success", "");
                }
            }
            else
            {
                if (isAddOp)
                    ShowAlertBox(Resx.ErrorAddingSector, "Error", "");
                else
                    ShowAlertBox(Resx.ErrorUpdatingSector, "Error", "");
            }
        }
        catch (Exception ex)
        {
            // Unexpected errors are logged without showing the user a message.
            Log.Error("", ex);
        }
	}
	protected void ButtonBack_Click(object sender, EventArgs e)
	{
		Page.Response.Redirect("~/TaskManagement/Sectors.aspx");
	}
}
