/*
 * Shows a report of task minutes per sector over a date range. The first load seeds the date
 * editors from the employee's saved filters and fills the sector list box. A report click saves
 * the dates back, joins the selected sector ids into a quoted list, queries GetSectorTime and
 * appends a totals row. The result is held in resultHoursPerSectors and rebound on postbacks, and
 * ASPxGridView1_HtmlRowPrepared picks a done or not-done image for each data row.
 */
using System;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportTaskManagementHoursPerSectors : BasePageExtended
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
		// Captions are set on every request, before the postback branch, so they are present
		// whichever branch runs.
		loadLanguageResources();

		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("HoursOfEmployeesBySectors", "");
			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
			InitData();
		}
		else
		{
			// On postbacks and callbacks the grid is rebound to whatever resultHoursPerSectors
			// holds, since the DevExpress grid needs its data source on each request to serve its
			// callbacks.
			ASPxGridView1.DataSource = resultHoursPerSectors;
			ASPxGridView1.DataBind();
		}

	}


	/// <summary>
	/// The load language resources.
	/// </summary>
	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursPerSector);
		SetActiveMenuItems("ParentTaskManagement", "HoursPerSector");

		PageHeaderLabel.Text = Resx.HoursPerSector;
		ASPxLabelDep.Text = Resx.Sectors + ":";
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

			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("hasDone"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Concluded;
			}

			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.TotalMinutes;
			}

			if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Value;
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
		resultHoursPerSectors = new System.Data.DataTable();
		ASPxGridView1.DataSource = resultHoursPerSectors;
		ASPxGridView1.DataBind();
		var listBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

		GetSectors();

		listBox.Items.Clear();
		listBox.DataSource = _dtSectors;
		listBox.ValueField = "idSectors";
		listBox.TextField = "name";
		listBox.DataBind();
	}


	/// <summary>
	/// Builds _dtSectors from every sector or only the current user's sectors, depending on
	/// AllSectorsAvailable, with one extra row at the top labelled Resx.AllM.
	/// </summary>
	private void GetSectors()
	{
		System.Data.DataTable dtTemp;

		if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable)
			dtTemp = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
		else
			dtTemp = TimeTrackLogic.Logic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());

		// Clone copies only the schema, so _dtSectors starts empty but with the source columns and
		// can take its rows.
		_dtSectors = dtTemp.Clone();

		System.Data.DataRow row = _dtSectors.NewRow();
		row["idSectors"] = "00000000-0000-0000-0000-000000000000";
		row["name"] = Resx.AllM;

		// Index 0 keeps this entry first in the list box; when selected, its fixed id goes into
		// the query like any other sector id.
		_dtSectors.Rows.InsertAt(row, 0);

		for (int i = 0; i < dtTemp.Rows.Count; i++)
			_dtSectors.Rows.Add(dtTemp.Rows[i].ItemArray);
	}

	#endregion


	protected void ButtonGenerateReport_Click(object sender, EventArgs e)
	{
		try
		{
			// Set Grid Filter //
			TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
			TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
			// These saved dates are also what the other report pages read to seed their date
			// editors.
			string deps = "";

			var listBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

			if (listBox.SelectedItems.Count == 0)
			{
				ShowAlertBox(Resx.PleaseSelectASector, "Warning");
				return;
			}

			foreach (DevExpress.Web.ListEditItem item in listBox.SelectedItems)
			{
				// Joins the selected values as quoted, comma-separated ids: values x and y give
				// 'x', 'y'.
				deps += deps == "" ? string.Format("'{0}'", item.Value.ToString()) : string.Format(", '{0}'", item.Value.ToString());
			}


			// The end is widened to the last second of its day, so that whole day is included: an
			// end of 14:00 becomes 23:59:59 the same day.
			resultHoursPerSectors = TimeTrackLogic.Logic.DbMethods.GetSectorTime(deps,
				ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), false);

			int totalMinutes = 0;
			foreach (System.Data.DataRow dr in resultHoursPerSectors.Rows)
			{
				totalMinutes += Convert.ToInt32(dr["totalMinutes"]);

			}
			System.Data.DataRow drTotal = resultHoursPerSectors.NewRow();
			drTotal["task"] = time.track.resources.Resources.Localization.Resx.Total;
			drTotal["totalMinutes"] = totalMinutes;
			// Rows.Count is read before the totals row is added, so only result rows count: rows
			// of 30, 45 and 15 minutes give a totals row of 90 minutes and 3 tasks.
			drTotal["numberOfTasks"] = resultHoursPerSectors.Rows.Count;
			resultHoursPerSectors.Rows.Add(drTotal);

			ASPxGridView1.DataSource = resultHoursPerSectors;
			ASPxGridView1.DataBind();
		}
		catch (Exception ex)
		{
			// On an error the grid is not rebound here, so it keeps the binding made in Page_Load.
			Shared.Log.Error("", ex);
		}

	}

	protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
	{
		try
		{
			// Header, footer and other non-data rows are skipped, as are requests without employee
			// details.
			if (e.RowType != DevExpress.Web.GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
				return;
			var gridview = sender as DevExpress.Web.ASPxGridView;
			var imgDone = (System.Web.UI.WebControls.Image)gridview.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageHasDone");
			var imgNotDone = (System.Web.UI.WebControls.Image)gridview.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotHasDone");
			imgDone.Visible = false;
			imgNotDone.Visible = false;
			// Both images start hidden and exactly one is then shown; false is passed to GetBool
			// as the fallback value.
			if (SharedUtils.GetBool(gridview.GetRowValues(e.VisibleIndex, "done"), false))
			{
				imgDone.Visible = true;
			}
			else
			{
				imgNotDone.Visible = true;
			}

		}
		catch (Exception ex)
		{
			Shared.Log.Debug("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
		}
	}
}
