/*
 * Builds an absence export for Sendys. Consult reads each selected employee's absences for the
 * date range, fills two parallel tables and shows the readable one in the grid. Create file writes
 * the raw table as comma-separated lines to a text file and opens it for download. _finalresult13
 * keeps the raw export values (0/1 flags and the numeric duration), and _finalresultForm10 holds
 * the same rows with those flags turned into Sim/Não and Horas/Dias labels. Both tables are
 * created by BuildFinalTable on the first load, and both Consult and export are written to the
 * system audit.
 */
using System;
using System.Web.UI;
using System.Data;
using time.track.utils;
using time.track.logic;
using System.IO;
using time.track.logic.Dtos;
using time.track.resources;

using Resources = time.track.resources.Resources;
namespace time.track_portal.ImportExport
{
    public partial class SendysExport : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // In cloud mode access is always allowed; otherwise the licence's export module flag
            // decides, and a missing logic object or licence counts as denied.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? TimeTrackLogic?.fLicence?.ModuleExportation ?? false : true))
            {
                return;
            }

            loadLanguageResources();

            // Only on the first load is the page view audited, and the date pickers take the
            // filter dates that ButtonImport_Click stores.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SendysExportMoviments", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                //Set the datasource once more for the datatable to persist after the several postbacks.
                if (_finalresult13 != null)
                {
                    // On postbacks the grid is rebound to the raw table first; a Consult later in
                    // the same request rebinds it to the readable table.
                    ASPxGridView1.DataSource = _finalresult13;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.SendysExportMoviments);

            //specific for this page
            SetActiveMenuItems("ParentImportExport", "SendysExportMoviments");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.SendysExportMoviments;

            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";

            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";

            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            // The tables are built once here and later only cleared, so their columns persist
            // across Consults.
            BuildFinalTable();

        }

        private void BuildFinalTable()
        {
            //see order of the fields here: http://ajuda11.sendys.com/http_jonoeboot/ExpNum_Import.htm

            _finalresult13 = new DataTable();
            // Column order is the export's field order. _finalresultForm10 is filled by copying
            // these rows by position, so both tables must keep the same number and order of
            // columns.
            _finalresult13.Columns.Add("HorasFaltas", typeof(string));
            _finalresult13.Columns.Add("Funcionario", typeof(string));
            _finalresult13.Columns.Add("Data", typeof(string));
            _finalresult13.Columns.Add("Codigo", typeof(string));
            _finalresult13.Columns.Add("Duracao", typeof(string));
            _finalresult13.Columns.Add("Horas", typeof(string));
            _finalresult13.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult13.Columns.Add("Subs.Turno", typeof(string));
            _finalresult13.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult13.Columns.Add("ExcluiProcessamento", typeof(string));
            _finalresult13.Columns.Add("Departamento", typeof(string));
            _finalresult13.Columns.Add("SubDepartamento", typeof(string));

            //Form10
            _finalresultForm10 = new DataTable();
            _finalresultForm10.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm10.Columns.Add("Funcionario", typeof(string));
            _finalresultForm10.Columns.Add("Data", typeof(string));
            _finalresultForm10.Columns.Add("Codigo", typeof(string));
            _finalresultForm10.Columns.Add("Duracao", typeof(string));
            _finalresultForm10.Columns.Add("Horas", typeof(string));
            // The name differs from "Subs.Alimentacao" in the raw table, but rows are copied by
            // position, so the value still lands here; code that reads this table must use the
            // "Sub." names.
            _finalresultForm10.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm10.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm10.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm10.Columns.Add("ExcluiProcessamento", typeof(string));
            _finalresultForm10.Columns.Add("Departamento", typeof(string));
            _finalresultForm10.Columns.Add("SubDepartamento", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date before the start is rejected; equal dates give a one-day range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the dates here lets the next first load of the page start with the same
            // range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;
            // Clearing both tables keeps their rows paired by index.
            _finalresult13.Clear();
            _finalresultForm10.Clear();

            // The same audit text is built in four languages from the resource strings, with the
            // page name, the selected nodes' text and both dates filled in.
            string pt = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "PT"), time.track.logic.Shared.Rm_GetString("SendysExportMoviments", "PT"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string uk = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "EN"), time.track.logic.Shared.Rm_GetString("SendysExportMoviments", "EN"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string fr = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "FR"), time.track.logic.Shared.Rm_GetString("SendysExportMoviments", "FR"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string es = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "ES"), time.track.logic.Shared.Rm_GetString("SendysExportMoviments", "ES"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string idUser = TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString();

            // The fixed identifier and the four texts are passed to addSystemAudit together with
            // the current user and the "Portal" source.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, uk, fr, es, idUser, "Portal");

            loadData();

            // The grid shows the labelled table, not the raw one that goes into the file.
            this.ASPxGridView1.DataSource = _finalresultForm10;
            this.ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // One query and one try block per selected employee, so a failure affects only that
            // employee's rows.
            foreach (EmployeeReportDto node in this.SelectionTree.GetSelectedNodesReport())
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {

            try
            {
                DataLayer.Sql.DbMethods dataLayer = TimeTrackLogic.Logic.DbMethods;
                // The end date is widened to 23:59:59 of its day, so the whole last day is
                // included.
                DataTable dt = dataLayer.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date,
                    ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            //first table
                            //ugly hack to force the order of fields in the datatable
                            _finalresult13.Rows.Add(new object[] { });
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Funcionario"] = dt.Rows[i]["number"];
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Data"] = dt.Rows[i]["endDate"];
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Codigo"] = dt.Rows[i]["codeReason"];
                            // The duration is built from whole hours and minutes only. For
                            // example, 7 hours and 30 minutes gives 7.5 total hours.
                            TimeSpan ts = new TimeSpan(Convert.ToInt32(dt.Rows[i]["hours"]), Convert.ToInt32(dt.Rows[i]["minutes"]), 0);
                            double hours = ts.TotalHours;
                            // Written with four decimals and a comma as separator, so 7.5 becomes
                            // "7,5000".
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Duracao"] = hours.ToString("F4").Replace('.', ',');
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Horas"] = "1";
                            // The meal-allowance flag is 1 only when the whole-hour part is at
                            // least 8. So 8h00 gives 1, and 7h59 gives 0.
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Subs.Alimentacao"] = Convert.ToInt32(dt.Rows[i]["hours"].ToString()) >= 8 ? 1 : 0;
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["ExcluiProcessamento"] = "0";
                            try
                            {
                                // The department text is expected as "department;subdepartment". A
                                // value without ';' makes index 1 throw, and the catch then clears
                                // both fields, including the department.
                                var depSubDep = dt.Rows[i]["depDescription"].ToString().Split(';');
                                _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Departamento"] = depSubDep[0].Trim();
                                _finalresult13.Rows[_finalresult13.Rows.Count - 1]["SubDepartamento"] = depSubDep[1].Trim();
                            }
                            catch
                            {
                                _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Departamento"] = "";
                                _finalresult13.Rows[_finalresult13.Rows.Count - 1]["SubDepartamento"] = "";
                            }

                            //Form 10
                            _finalresultForm10.Rows.Add(_finalresult13.Rows[_finalresult13.Rows.Count - 1].ItemArray);

                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Codigo"] = dt.Rows[i]["codeReason"];
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Duracao"] = _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Duracao"];
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Funcionario"] = dt.Rows[i]["number"];
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Data"] = dt.Rows[i]["endDate"];
                            // A raw "0" is shown as "Não" and anything else as "Sim", so the
                            // labels match the 0/1 values underneath.
                            if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") != 0)
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }
                            if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") != 0)
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }
                            if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") != 0)
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }
                            if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") != 0)
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }
                            // A raw "0" in Horas means days and anything else means hours; the raw
                            // table always sets "1", so these rows show "Horas".
                            if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"] = "Horas";
                            }
                            // The same split as in the raw table, so a department text without ';'
                            // also leaves both fields empty here.
                            try
                            {
                                var depSubDep = dt.Rows[i]["depDescription"].ToString().Split(';');
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Departamento"] = depSubDep[0].Trim();
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["SubDepartamento"] = depSubDep[1].Trim();
                            }
                            catch
                            {
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Departamento"] = "";
                                _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["SubDepartamento"] = "";
                            }
                        }
                    }
                }
                dt = null;
            }
            catch (Exception ex)
            {
                // Errors are logged and the employee's rows are skipped, so one failing employee
                // does not stop the rest, but complete rows already added before the failure stay
                // in the tables.
                if (_finalresult13.Rows.Count > _finalresultForm10.Rows.Count)
                {
                    // If the raw row was added but its readable copy was not, the raw row is
                    // removed so both tables keep the same row count.
                    _finalresult13.Rows.RemoveAt(_finalresult13.Rows.Count - 1);
                }
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }

        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Only the raw table is checked, since it is the one written to the file.
            if (_finalresult13.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }
            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // The export is audited with the same identifier as Consult and an
                // "ExportFilesIntegration" text naming Sendys.
                string pt = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Sendys");
                string uk = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Sendys");
                string fr = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Sendys");
                string es = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Sendys");
                string idUser = TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString();

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, uk, fr, es, idUser, "Portal");

                // The name includes the localized word for absences and is precise only to the
                // minute, so a unique suffix gives exports in the same minute their own files.
                string fileNameLine1 = "Sendys" + Resources.Localization.Resx.Absences + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Caminho para salvar o arquivo
                string filePath1 = Path.Combine(TimeTrackLogic.DownloadsPath, fileNameLine1);

                Utils.EnsureDirectoryExists(filePath1);
                // File.CreateText creates or overwrites the file as UTF-8; the writer is closed
                // after the inner try whether or not writing failed.
                var sw = File.CreateText(filePath1);
                try
                {
                    string lineToSave;
                    string quantityString;
                    string dateString;
                    // Duracao is read from this table at the same index i as _finalresult13, so
                    // both tables must keep their rows in the same order.
                    var sd = (DataTable)this.ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult13.Rows.Count; i++)
                    {
                        // A row is written only when at least one of HorasFaltas, Funcionario or
                        // Codigo is non-empty.
                        if (_finalresult13.Rows[i]["HorasFaltas"].ToString().CompareTo("") != 0 || _finalresult13.Rows[i]["Funcionario"].ToString().CompareTo("") != 0 || _finalresult13.Rows[i]["Codigo"].ToString().CompareTo("") != 0)
                        {
                            // Each line has 26 comma-separated fields. These are department,
                            // subdepartment, employee, code, two fixed zeros, the negated
                            // quantity, two more fixed zeros, department and subdepartment again,
                            // eight empty fields, the date as yyyyMMdd, and six trailing empty
                            // fields.
                            lineToSave = _finalresult13.Rows[i]["Departamento"].ToString();
                            lineToSave = lineToSave + ",";
                            lineToSave += _finalresult13.Rows[i]["SubDepartamento"].ToString();
                            lineToSave = lineToSave + ",";
                            lineToSave += _finalresult13.Rows[i]["Funcionario"].ToString(); ;
                            lineToSave = lineToSave + ",";
                            lineToSave += _finalresult13.Rows[i]["Codigo"].ToString();
                            lineToSave = lineToSave + ",";
                            lineToSave += "0.00";
                            lineToSave = lineToSave + ",";
                            lineToSave += "0.0000";
                            lineToSave = lineToSave + ",";
                            string quantity = sd.Rows[i]["Duracao"].ToString();
                            quantity = Utils.FormatQuantity(quantity);
                            // Whatever Utils.FormatQuantity returns has its commas turned into
                            // dots here, and the result is written with a leading minus.
                            quantityString = QuantityBuilder(quantity);
                            lineToSave = lineToSave + "-" + quantityString;
                            lineToSave = lineToSave + ",";
                            lineToSave += "0.0";
                            lineToSave = lineToSave + ",";
                            lineToSave += "0.00";
                            lineToSave = lineToSave + ",";

                            lineToSave += _finalresult13.Rows[i]["Departamento"].ToString();
                            lineToSave = lineToSave + ",";
                            lineToSave += _finalresult13.Rows[i]["SubDepartamento"].ToString();
                            // The nine commas from here to the date leave eight empty fields
                            // between the second subdepartment and the date.
                            lineToSave = lineToSave + ",";
                            lineToSave = lineToSave + ",";
                            lineToSave = lineToSave + ",";
                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            string date = _finalresult13.Rows[i]["Data"].ToString();
                            // The date field is written as yyyyMMdd by DateBuilder.
                            lineToSave = lineToSave + DateBuilder(date);

                            // Six trailing commas close the line with six empty fields after the
                            // date.
                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            lineToSave = lineToSave + ",";

                            sw.WriteLine(lineToSave);
                            lineToSave = string.Empty;
                        }
                    }

                    // The file exists as soon as CreateText has run, so the download link is
                    // registered even when no row passed the filter.
                    FileInfo fileDownload = new FileInfo(filePath1);
                    if (fileDownload.Exists)
                    {
                        string filedownloadUrl = TimeTrackLogic.DownloadsUrl + fileDownload.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow",
                        "window.open('" + filedownloadUrl + "','_blank');", true);
                    }

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
                    sd?.Dispose();
                }
                catch (Exception ex)
                {
                    // Write errors are logged here, and the outer catch handles failures before
                    // the writer is opened, such as auditing or creating the file.
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }
                if (sw != null)
                {
                    sw.Close();
                }

            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        private string QuantityBuilder(string Quantity)
        {
            // Only the decimal separator changes. For example, "7,5000" becomes "7.5000".
            Quantity = Quantity.Replace(",", ".");
            return Quantity;
        }

        /// <summary>
        /// Turns a date string into yyyyMMdd, so a date of the 5th day of the 3rd month becomes
        /// year + "03" + "05"; the string must be parseable by Convert.ToDateTime in the current
        /// culture.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime dtDate = Convert.ToDateTime(Date.ToString());
            //Var to Process
            string Day;
            string Month;
            string Year;

            Day = dtDate.Day.ToString();
            if (Day == string.Empty)
            {
                Day = "  ";
            }
            // One-digit day and month values get a leading zero so the result always has eight
            // characters for four-digit years.
            if (Day.Length == 1)
            {
                Day = "0" + dtDate.Day.ToString();
            }

            Month = dtDate.Month.ToString();
            if (Month == string.Empty)
            {
                Month = "  ";
            }
            if (Month.Length == 1)
            {
                Month = "0" + dtDate.Month.ToString();
            }

            Year = dtDate.Year.ToString();
            if (Year == string.Empty)
            {
                Year = "  ";
            }

            return Year + Month + Day;
        }
    }
}
