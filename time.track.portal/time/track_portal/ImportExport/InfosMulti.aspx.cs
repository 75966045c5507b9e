/*
 * Lets a user pick employees and a date range, list their movements in a grid, and export the
 * listed rows to a fixed-width text file for download. Page_Load checks access, localizes the
 * labels and, on first load, restores the saved date filters and builds the empty result tables.
 * ButtonImport_Click validates the range, saves it back as the user's filters, collects the
 * selected employee ids through loadData, queries movements and fills _finalresult11, which the
 * grid shows. ButtonCreate_Click depends on that earlier query: with no rows it stops, otherwise
 * BuildConfFile1 turns each grid row into one line of DATOS.M and opens it in a new browser
 * window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;


namespace time.track_portal.ImportExport
{
    public partial class InfosMulti : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted on a cloud install or when the licence has the export module;
            // otherwise the method stops before any control is set up.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;
            loadLanguageResources();

            // Initial setup runs only on a plain first request; callbacks and postbacks skip it so
            // the dates the user typed are not overwritten.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("InfosMulti", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid loses its data source, so it is rebound to
                // the existing table when one is present.
                if (_finalresult11 != null)
                {
                    ASPxGridView1.DataSource = _finalresult11;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.InfosMulti);
            SetActiveMenuItems("ParentImportExport", "InfosMulti");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.InfosMulti;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ASPxLabel4.Text = Resx.Company + ":";
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Defines the column layout of both tables; ButtonImport_Click fills _finalresult11 by
        /// these names and BuildConfFile1 reads deviceNumber, movimentType, date and numberEmp back
        /// from it.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult11 = new DataTable();
            _finalresult11.Columns.Add("numberEmp", typeof(string));
            _finalresult11.Columns.Add("deviceName", typeof(string));
            _finalresult11.Columns.Add("movName", typeof(string));
            _finalresult11.Columns.Add("date", typeof(string));
            _finalresult11.Columns.Add("deviceNumber", typeof(string));
            _finalresult11.Columns.Add("movimentType", typeof(string));

            _finalresultForm8 = new DataTable();
            _finalresultForm8.Columns.Add("numberEmp", typeof(string));
            _finalresultForm8.Columns.Add("deviceName", typeof(string));
            _finalresultForm8.Columns.Add("movName", typeof(string));
            _finalresultForm8.Columns.Add("date", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only a reversed range is rejected; equal start and end dates are allowed and select
            // one whole day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Tables and the id list are emptied first so a new query never adds to rows from the
            // previous one.
            _finalresult11.Clear();
            _finalresultForm8.Clear();
            _emplIds = new List<string>();

            loadData();

            string msgPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("InfosMulti", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msgEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("InfosMulti", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msgFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("InfosMulti", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string msgES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("InfosMulti", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The audit text is built in four languages from the same resource key, with the
            // selection tree text and both date strings filled into the template.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", msgPT, msgEN, msgFR, msgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Widens the range to whole days, for example a start and end on the same day cover
            // 00:00:00 through 23:59:59 of that day.
            DateTime sDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime eDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

            DataTable moviments = TimeTrackLogic.Logic.DbMethods.GetMovimentsFromIntervalByEmp(_emplIds, sDate, eDate);

            if (moviments.Rows.Count > 0)
            {
                foreach (DataRow row in moviments.Rows)
                {
                    DataRow _row = _finalresult11.NewRow();

                    _row["numberEmp"] = row["number"];
                    _row["deviceName"] = row["deviceName"];
                    _row["movName"] = row["mtName"];
                    _row["date"] = row["date"];
                    _row["deviceNumber"] = row["deviceNumber"];
                    _row["movimentType"] = row["movimentType"];

                    _finalresult11.Rows.Add(_row);
                }
            }
            ASPxGridView1.DataSource = _finalresult11;
            ASPxGridView1.DataBind();

            if (_finalresult11.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }
        }

        /// <summary>
        /// Adds the ids of the employees selected in the tree, as strings, to _emplIds, which
        /// ButtonImport_Click then passes to the movement query.
        /// </summary>
        private void loadData()
        {
            foreach (EmployeeReportDto emp in SelectionTree.GetSelectedNodesReport())
            {
                _emplIds.Add(emp.IdEmployees.ToString());
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export is allowed only after a query has produced rows.
            if (_finalresult11.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                string msgPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "InfosMULTI");
                string msgEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "InfosMULTI");
                string msgFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "InfosMULTI");
                string msgES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "InfosMULTI");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", msgPT, msgEN, msgFR, msgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                string fileName = "DATOS.M";
                // The file name is fixed, so each export replaces the previous DATOS.M in the
                // downloads folder.
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                StreamWriter myfile = File.CreateText(filePath);

                try
                {
                    StringBuilder strb = new StringBuilder();
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each record is "@", a device char, "0", B1 or B2, "1", ten date digits,
                        // seven zeros, two department chars and at least five employee digits,
                        // about 30 chars in all.
                        strb.Append("@");

                        // Only the first char of the device number is used, shifted up by 16 code
                        // points, for example '1' (49) becomes 'A' (65); an empty value throws and
                        // ends in the error alert.
                        char codeChar = dt.Rows[i]["deviceNumber"].ToString()[0];
                        codeChar = Convert.ToChar(Convert.ToInt32(codeChar) + 16);

                        strb.Append(codeChar);

                        strb.Append("0");

                        string type = dt.Rows[i]["movimentType"].ToString();
                        // Three specific movement type ids are written as B1; every other type,
                        // including an empty one, becomes B2.
                        if (type == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce" || type == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53" || type == "efbee471-0088-4938-b963-2d3ef7b63a55") strb.Append("B1");
                        else strb.Append("B2");

                        strb.Append("1");

                        DateTime date = Convert.ToDateTime(dt.Rows[i]["date"]);
                        // Date and time are written as yy MM dd HH mm, ten digits in total, with
                        // seconds dropped.
                        strb.Append(string.Format("{0:yy}", date));
                        strb.Append(string.Format("{0:MM}", date));
                        strb.Append(string.Format("{0:dd}", date));
                        strb.Append(string.Format("{0:HH}", date));
                        strb.Append(string.Format("{0:mm}", date));

                        strb.Append("0");
                        strb.Append("000000");

                        string codigoDepartamento = ASPxTextBox1.Text;
                        // The text box value is cut or left-padded to exactly two chars, for
                        // example "7" becomes "07", "ABC" becomes "AB" and an empty box gives
                        // "00".
                        if (codigoDepartamento.Length > 2) codigoDepartamento = codigoDepartamento.Substring(0, 2);
                        else while (codigoDepartamento.Length < 2) codigoDepartamento = "0" + codigoDepartamento;

                        strb.Append(codigoDepartamento);
                        // A non-numeric employee number throws here and ends in the error alert;
                        // otherwise it is padded to at least five digits, for example 42 becomes
                        // "00042" while 123456 stays "123456".
                        int emplNum = Convert.ToInt32(dt.Rows[i]["numberEmp"]);
                        strb.Append(emplNum.ToString("#00000"));

                        myfile.WriteLine(strb);
                        // The builder is reset so the next row starts a new line.
                        strb = new StringBuilder("");
                    }

                    FileInfo myFile = new FileInfo(filePath);
                    if (myFile.Exists)
                    {
                        string Url = TimeTrackLogic.DownloadsUrl + myFile.Name;
                        // The download URL is the configured base URL plus the file name, opened
                        // in a new browser tab once the page has loaded.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + Url + "','_blank');", true);
                    }
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");
                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }
                // The writer is closed after both success and a handled row error, so the lines
                // already written are flushed to the file.
                if (myfile != null)
                    myfile.Close();
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
