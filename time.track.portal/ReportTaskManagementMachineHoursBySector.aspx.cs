/*
 * Shows machine time per task and sector over a date range, with columns for who started and who
 * finished. The first load seeds the date editors from the employee's saved filters and fills a
 * machine list box. A report click rejects a start after the end, saves the dates, joins the
 * selected machine ids into a quoted list, queries GetMachinesSector and appends a totals row
 * summing minutes and cost. The result is held in resultMachinesBySectors and rebound on each
 * postback or callback.
 */
using System;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportTaskManagementMachineHoursBySector : BasePageExtended
{
	#region Events

	/// <summary>
	/// The page load.
	/// </summary>
	/// <param name="sender">
	/// The sender.
	/// </param> 
	/// <param name="e">
	/// The e.
	/// </param>
	private void Page_Load(object sender, EventArgs e)
	{
		// Check for license to access this module
		if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
			return;
		// Captions are set on every request, before the postback branch.
		loadLanguageResources();

		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("MachineHoursBySector", "");
			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
			InitData();
		}
		else
		{
			// The grid is rebound to resultMachinesBySectors on postbacks and callbacks, since the
			// DevExpress grid needs its data source on every request.
			ASPxGridView1.DataSource = resultMachinesBySectors;
			ASPxGridView1.DataBind();
		}

	}


	/// <summary>
	/// The load language resources.
	/// </summary>
	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resx.TaskManagement, Resx.MachineHoursBySector);
		SetActiveMenuItems("ParentTaskManagement", "MachineHoursBySector");

		PageHeaderLabel.Text = Resx.MachineHoursBySector;
		ASPxLabel3.Text = Resx.StartDate + ":";
		ASPxLabelDep.Text = Resx.Machines + ":";
		ASPxLabel2.Text = Resx.EndDate + ":";
		ASPxButtonReport.Text = Resx.Consult;

		// Columns are matched by Name; a column with any other name keeps the caption from its
		// markup.
		for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
		{
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Task;
			}
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Sector;
			}
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("machine"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Machine;
			}
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.TotalMinutes;
			}

			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Value;
			}
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeeFinished"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.WhoFinished;
			}
			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeestarted"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.WhoStarted;
			}
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// The init data.
	/// </summary>
	private void InitData()
	{
		resultMachinesBySectors = new System.Data.DataTable();
		ASPxGridView1.DataSource = resultMachinesBySectors;
		ASPxGridView1.DataBind();

		var listBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

		// GetSectors fills _dtMachines, which the list box is bound to below, so it has to run
		// first.
		GetSectors();

		listBox.Items.Clear();
		listBox.DataSource = _dtMachines;
		listBox.ValueField = "idMachines";
		listBox.TextField = "name";
		listBox.DataBind();

	}

	/// <summary>
	/// Copies the enabled machines into _dtMachines behind one extra leading row labelled
	/// Resx.AllM; Clone gives the same columns with no rows.
	/// </summary>
	private void GetSectors()
	{
		var dtTemp = TimeTrackLogic.Logic.DbMethods.getAllMachinesEnabled();


		_dtMachines = dtTemp.Clone();
		System.Data.DataRow row = _dtMachines.NewRow();
		// Cells are set by position, not by column name, so this relies on the column order of the
		// table returned by getAllMachinesEnabled.
		row[0] = "00000000-0000-0000-0000-000000000000";
		row[2] = Resx.AllM;

		// Index 0 keeps this entry first; when selected, its fixed id goes into the query like any
		// machine id.
		_dtMachines.Rows.InsertAt(row, 0);

		for (int i = 0; i < dtTemp.Rows.Count; i++)
			_dtMachines.Rows.Add(dtTemp.Rows[i].ItemArray);
	}
	#endregion

	#region UI Events

	protected void ButtonGenerateReport_Click(object sender, EventArgs e)
	{
		try
		{
			// The range is checked before anything is saved, so an invalid range leaves the saved
			// filters as they were.
			if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
			{
				ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
				return;
			}

			// Set Grid Filter //
			TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
			TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
			string deps = "";

			var listBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

			if (listBox.SelectedItems.Count == 0)
			{
				ShowAlertBox(Resx.PleaseSelectAMachine, "Warning");
				return;
			}

			foreach (DevExpress.Web.ListEditItem item in listBox.SelectedItems)
			{
				// Joins the selected values as quoted, comma-separated ids: values x and y give
				// 'x', 'y'.
				deps += deps == "" ? string.Format("'{0}'", item.Value.ToString()) : string.Format(", '{0}'", item.Value.ToString());
			}


			// The end is widened to 23:59:59 of its day, so that whole day is included.
			resultMachinesBySectors = TimeTrackLogic.Logic.DbMethods.GetMachinesSector(deps, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
			int totalMinutes = 0;
			double cost = 0;
			foreach (System.Data.DataRow dr in resultMachinesBySectors.Rows)
			{
				totalMinutes += Convert.ToInt32(dr["totalMinutes"]);
				// Cost goes through GetDouble with 0 as the fallback: rows of 40 and 20 minutes
				// costing 12.5 and 7.5 give a totals row of 60 minutes and 20.
				cost += SharedUtils.GetDouble(dr["cost"], 0);
			}
			System.Data.DataRow drTotal = resultMachinesBySectors.NewRow();
			drTotal["task"] = Resx.Total;
			drTotal["totalMinutes"] = totalMinutes;
			drTotal["cost"] = cost;
			resultMachinesBySectors.Rows.Add(drTotal);
			ASPxGridView1.DataSource = resultMachinesBySectors;
			ASPxGridView1.DataBind();
		}
		catch (Exception ex)
		{
			// Errors are logged and the grid is not rebound here, so it keeps the binding made in
			// Page_Load.
			Shared.Log.Error("", ex);
		}

	}



	#endregion
}
