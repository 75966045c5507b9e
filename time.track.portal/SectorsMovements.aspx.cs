/*
 * Lists the task movements of one chosen sector in a grid and lets the user register entries,
 * exits and task completion from buttons on each row. Page_Load fills the sector combo box on the
 * first request. On postbacks it rebinds the grid from dtSectorsMovements, the table that
 * refreshData loads and every row command reads. The row buttons look up their row in that table,
 * call the data layer and then reload it through refreshData. HtmlRowPrepared decides for each row
 * which buttons show and what colour the row takes.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using time.track.logic;

public partial class TaskManagement_SectorsMovements : BasePageExtended
{
	/// <summary>
	/// Default label text, replaced by the localized movements text in loadLanguageResources on
	/// every request.
	/// </summary>
	protected string textMoviments = "Movimentos";

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalMovimentsUpdate, TimeTrackLogic.fLicence.ModuleTaskManagement))
		{
			return;
		}

		loadLanguageResources();

		EditTask = true;

		if (!IsCallback && !IsPostBack)
		{
            // log visualização da página
            AddViewPageAudit("Movimentos por setores", "");

			dtSectorsMovements = null;
			DataTable dt = null;
			// Users with access to all sectors get every sector; others get only the sectors
			// linked to their user id.
			if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable)
			{
				dt = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
			}
			else
			{
				dt = TimeTrackLogic.Logic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
			}
			ASPxComboBoxSector.TextField = "name";
			ASPxComboBoxSector.ValueField = "idSectors";
			ASPxComboBoxSector.DataSource = dt;
			ASPxComboBoxSector.DataBind();

			// Clears the sector remembered by the entry button, along with the cached grid table
			// above, so a fresh visit starts with no selection.
			idSectorsMovements = "";

        }
        else
		{
			// Rebinding the cached table on postbacks gives the grid its rows again, so row
			// commands and grid callbacks find their data.
			if (dtSectorsMovements != null)
			{
				ASPxGridView1.DataSource = dtSectorsMovements;
				ASPxGridView1.DataBind();
			}
		}
	}


	private void loadLanguageResources()
	{
        UpdateBreadcrumbText(Resx.TaskManagement, "Movimentos por setores");
        SetActiveMenuItems("ParentTaskManagement", "SectorsMovements");

		ConfigureGridResources(ASPxGridView1);

		ASPxButtonConsult.Text = Resx.Consult;
		textMoviments = Resx.Movements;
		PageHeaderLabel.Text = "Movimentos por setores";
    }

	protected void ButtonConsult_Click(object sender, EventArgs e)
	{
		refreshData();
	}

	public void refreshData()
	{
		try
		{
			// Nothing is loaded until a sector is chosen.
			if (ASPxComboBoxSector.Value is null)
			{
				return;
			}

			string idDepartments = "";
			string idEmployee = "";
			// Non-admins are narrowed to their own employee id or their departments; admins send
			// both filters empty.
			if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
			{
				if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
				{
					idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
				}
				else
				{
					idDepartments = TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds;
				}
			}

			// The two check boxes decide whether finished movements and finished tasks are
			// included.
			dtSectorsMovements = TimeTrackLogic.Logic.DbMethods.GetTaskManagementSectorsGridInformation(ASPxComboBoxSector.Value.ToString(), idDepartments, idEmployee, ASPxCheckBoxShowMovementsDone.Checked, ASPxCheckBoxShowTasksDone.Checked);
			ASPxGridView1.DataSource = dtSectorsMovements;
			ASPxGridView1.DataBind();
		}
		catch (Exception ex)
		{
			Log.Debug("Error loadData SectorsMovements: " + ex.Message, ex);
		}
	}

	protected void ImageButtonEnd_Command(object sender, CommandEventArgs e)
	{
		string id = e.CommandArgument.ToString();

		// The row is looked up by id in the cached table, so this depends on an earlier
		// refreshData; when no row matches, nothing happens.
		DataRow[] dr = dtSectorsMovements.Select("id = '" + id + "'");
		if (dr != null && dr.Length > 0)
		{
			// A task cannot be finished in this sector while it still has open movements there.
			if (TimeTrackLogic.Logic.DbMethods.CheckIfTaskHasOpenMovements(ASPxComboBoxSector.Value.ToString(), dr[0]["idTaskManagement"].ToString()))
			{
				ShowAlertBox("Esta tarefa ainda tem movimentos abertos, tem de os terminar primeiro!", "Warning", "");
				return;
			}

			TimeTrackLogic.Logic.DbMethods.FinishTaskManagementSectors(dr[0]["idTaskManagement"].ToString(), ASPxComboBoxSector.Value.ToString());

			refreshData();
		}
	}

	protected void ImageButtonExit_Command(object sender, CommandEventArgs e)
	{
		string id = e.CommandArgument.ToString();
		// Records the exit for the movement id with the current employee and the current time,
		// then reloads the grid.
		TimeTrackLogic.Logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsDone(id, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), DateTime.Now, false);

		refreshData();
	}

	protected void ImageButtonEntry_Command(object sender, CommandEventArgs e)
	{
		try
		{
			// Users limited to their own data must get at least one row back for their employee
			// id. Otherwise they are told to register the exit of their started task first.
			if(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
				DataTable dt = TimeTrackLogic.Logic.DbMethods.GetEmployeesBySectorAvailable("", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
				if(dt.Rows.Count == 0)
                {
                    ShowAlertBox("Já tem uma tarefa iniciada, tem de registar a saída primeiro!", "Warning", "");
					return;
                }
            }

			// Stores the sector and the clicked grid row for the entry panel, then opens it with
			// the client-side showPanel script after the postback.
			idSectorsMovements = ASPxComboBoxSector.Value.ToString();
			DataRow[] dr = dtSectorsMovements.Select(string.Format("id = '{0}'", e.CommandArgument));
			if (dr != null && dr.Length > 0)
			{
				drTaskManagementSectors = dr[0];
			}

			ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
		}
		catch (Exception ex)
		{
			Log.Error("", ex);
		}
	}

	protected void ASPxComboBoxSector_SelectedIndexChanged(object sender, EventArgs e)
	{
		refreshData();
	}

	/// <summary>
	/// Sets buttons and colour from done and type. A done row hides all three buttons and takes one
	/// colour for type 0 and another otherwise. An open type 0 row shows entry and finish but not
	/// exit. Any other open row shows only exit, with its own colour.
	/// </summary>
	protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
	{
		if (e.RowType != GridViewRowType.Data)
			return;

		// Skips styling when the logic objects are not available.
		if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
			return;

		ImageButton ibEntrada = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonEntry");
		ImageButton ibSaida = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonExit");
		ImageButton ibTerminar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonEnd");


		string backColor = "#E9F4DB";

		int type = Convert.ToInt32(e.GetValue("type"));
		if (Convert.ToBoolean(e.GetValue("done")))
		{
			ibEntrada.Visible = false;
			ibTerminar.Visible = false;
			ibSaida.Visible = false;

			if (type == 0)
			{
				backColor = "#EE8371";
			}
			else
			{
				backColor = "#EFE15F";
			}
		}
		else
		{
			if (type == 0)
			{
				ibSaida.Visible = false;
			}
			else
			{
				ibEntrada.Visible = false;
				ibTerminar.Visible = false;
				backColor = "#FDF5A9";
			}

		}

		// The chosen colour is applied to every cell of the row.
		for (int i = 0; i < e.Row.Cells.Count; i++)
		{
			e.Row.Cells[i].Style.Add("background-color", backColor);
		}
	}
}
