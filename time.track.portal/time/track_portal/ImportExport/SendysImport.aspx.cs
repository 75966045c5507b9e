/*
 * Imports employees from a fixed-width text export into the employee database. An uploaded file is
 * saved to a temporary folder, and its path is kept in the session. The consult button parses each
 * line into dtExcel7 and shows it in the grid. The import button then checks the license limits.
 * For each row, it creates the department and sub-department if they are missing and adds or
 * updates the employee by number. Upload must come before consult, and consult before import,
 * because each step reads what the previous one stored.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using Resources = time.track.resources.Resources;
using static time.track.utils.Shared;
using static time.track.logic.Utils;

namespace time.track_portal.ImportExport
{
    public partial class SendysImport : BasePageExtended
    {
        #region Atributos

        /// <summary>
        /// Path of the uploaded file, read and written through the session helpers under this key.
        /// It lets the consult postback find the file that the earlier upload event saved.
        /// </summary>
        public string SendysImportFileName
        {
            get
            {
                return GetSessionValue<string>("SendysImportFileName");
            }
            set
            {
                SetSessionValue("SendysImportFileName", value);
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page is open only on cloud installs or when the license includes the exportation
            // module. Otherwise the rest of the load is skipped.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            loadLanguageResources();

            // On the first request, this records the page view, creates the empty staging table
            // and sets the temp folder. On later postbacks and callbacks, the grid is rebound to
            // the rows consulted so far so they stay visible.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SendysImportUsers", "");
                LoadInitialData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel7 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel7;
                    ASPxGridView1.DataBind();
                }
            }

        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, time.track.resources.Resources.Localization.Resx.SendysImportUsers);
            SetActiveMenuItems("ParentImportExport", "SendysImportUsers");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SendysImportUsers;
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }
        /// <summary>
        /// The column order matters. processDocument adds rows positionally in this exact order, so
        /// Dep and SubDep sit fifth and sixth here even though they come last in each file line.
        /// </summary>
        private void LoadInitialData()
        {
            dtExcel7 = new DataTable();

            dtExcel7.Columns.Add("CodFirma", typeof(string));
            dtExcel7.Columns.Add("AnoFirma", typeof(string));
            dtExcel7.Columns.Add("NumEmp", typeof(string));
            dtExcel7.Columns.Add("NomeEmp", typeof(string));
            dtExcel7.Columns.Add("Dep", typeof(string));
            dtExcel7.Columns.Add("SubDep", typeof(string));
            dtExcel7.Columns.Add("DataAdmissao", typeof(string));
            dtExcel7.Columns.Add("DataDemissao", typeof(string));
            dtExcel7.Columns.Add("CodSituacaoEmp", typeof(string));
            dtExcel7.Columns.Add("UltimaAlteracao", typeof(string));
            dtExcel7.Columns.Add("LoginUltimaAlteracao", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Counts file rows whose employee number is not yet in the database. These are the
            // employees the import would add on top of the current count.
            int outOfLicenseUsers = 0;
            // Check update limits

            DataTable usersInDatabase = TimeTrackLogic.Logic.DbMethods.getAllEmployeesDetails("4a4ba34f-3395-4544-843c-db227dd9c1fb", true, false);

            for (int i = 0; i < dtExcel7.Rows.Count; i++)
            {

                // NumEmp must parse as an integer. Convert.ToInt32 throws on an empty or
                // non-numeric value.
                int number = Convert.ToInt32(dtExcel7.Rows[i]["NumEmp"]);

                Log.Debug("Check employees limit");

                if (usersInDatabase.Select(String.Format("number = '{0}'", number)).Length == 0)
                {
                    outOfLicenseUsers++;
                }

            }
            // Example: 95 employees, a limit of 100 and 7 new numbers in the file gives 102 > 100,
            // so the import is refused before anything is written.
            if (TimeTrackLogic.Logic.DbMethods.getEmployeesCount() + outOfLicenseUsers > TimeTrackLogic.fLicence.UsersLimit)
            {

                ShowAlertBox(String.Format(time.track.resources.Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName, TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                return;

            }
            if (TimeTrackLogic.IsCloud())
            {
                int usersCount = TimeTrackLogic.Logic.DbMethods.GetNumberOfUsersCloud();

                // The cloud check uses >=, so reaching the cloud limit exactly also blocks. For
                // example, 98 users plus 2 new ones against a limit of 100 is refused.
                if (usersCount + outOfLicenseUsers >= TimeTrackLogic.fLicence.UsersLimitCloud)
                {
                    Log.Debug($"Current users in all database: {usersCount}. Licence limit: {TimeTrackLogic.fLicence.UsersLimitCloud}");

                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                    return;
                }
            }


            // The empty-file check comes after the license checks. With no rows, outOfLicenseUsers
            // is 0 and those checks add nothing.
            if (dtExcel7.Rows.Count == 0)
            {
                ASPxGridView1.Visible = false;
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }


            int cont = 0;


            for (int i = 0; i < dtExcel7.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dtExcel7.Rows[i]["NumEmp"]);
                string name = dtExcel7.Rows[i]["NomeEmp"].ToString();

                string Department = dtExcel7.Rows[i]["Dep"].ToString();
                string subDepartment = dtExcel7.Rows[i]["SubDep"].ToString();

                DateTime admissaodateTime;
                admissaodateTime = new DateTime();

                DateTime demissaodateTime;
                // If the date does not convert, the admission date stays at the default DateTime
                // and the other date is reset to the default too. If it converts, the admission
                // date is one day earlier than the file value.
                try
                {
                    demissaodateTime = System.Convert.ToDateTime(dtExcel7.Rows[i]["DataAdmissao"]);
                    admissaodateTime = System.Convert.ToDateTime(dtExcel7.Rows[i]["DataAdmissao"]);
                    admissaodateTime = admissaodateTime.AddDays(-1);
                }
                catch
                {
                    demissaodateTime = new DateTime();
                }
                bool isNew = true;
                string idemp = "0";

                // An existing employee with this number switches the call below from insert to
                // update and supplies the row id. New employees keep id "0".
                DataTable VerifyCardIDInDB = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(number);

                if (VerifyCardIDInDB != null && VerifyCardIDInDB.Rows.Count != 0)
                {
                    isNew = false;
                    idemp = VerifyCardIDInDB.Rows[0]["idEmployees"].ToString();

                }

                //auxiliar tables

                string departmentName = "Departamento " + Department;
                Guid idDepartment = time.track.logic.Oids.idDepartment;
                // Departments are matched by the generated name under the root department id. For
                // example, Dep "03" looks for "Departamento 03".
                var department = TimeTrackLogic.Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Name == departmentName && x.IdFather == idDepartment);
                if (department == null)
                {
                    department = new time.track.logic.Dtos.DepartmentDto
                    {
                        IdFather = Oids.idDepartment,
                        Name = departmentName,
                        Description = departmentName
                    };

                    // The new department joins both in-memory lists only if the database insert
                    // succeeds. If the insert fails, idDepartment stays the root id, so the
                    // sub-department is looked up and created under the root instead.
                    if (TimeTrackLogic.Logic.Database.AddDepartmentDto(department))
                    {
                        TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Add(department);
                        TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(department);

                        idDepartment = department.IdDepartment;
                    }
                }
                else
                {
                    idDepartment = department.IdDepartment;
                }
                // The name includes both codes, so sub-department "12" under departments "03" and
                // "04" gives two distinct entries. An example is "Departamento 03;
                // Sub-departamento 12".
                string subDepartmentName = "Departamento " + Department + "; Sub-departamento " + subDepartment;
                Guid idSubDepartment = time.track.logic.Oids.idDepartment;
                var subDepartment1 = TimeTrackLogic.Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Name == subDepartmentName && x.IdFather == idDepartment);
                if (subDepartment1 == null)
                {
                    subDepartment1 = new time.track.logic.Dtos.DepartmentDto
                    {
                        Name = subDepartmentName,
                        Description = subDepartmentName,
                        IdFather = idDepartment
                    };



                    if (TimeTrackLogic.Logic.Database.AddDepartmentDto(subDepartment1))
                    {
                        TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Add(subDepartment1);
                        TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(subDepartment1);

                        idSubDepartment = subDepartment1.IdDepartment;
                    }
                }
                else
                {
                    idSubDepartment = subDepartment1.IdDepartment;
                }

                // Keeps at most the first 8 characters. For example, "Abcdefghij" becomes
                // "Abcdefgh", while shorter names pass unchanged.
                string shortName = name.Length > 8 ? name.Remove(8) : name;

                // The employee is attached to the sub-department, not the department. A return of
                // "-1" means the add or update did not succeed, and only other results are
                // counted.
                if (TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(number, name, 0, 0, admissaodateTime, idSubDepartment.ToString(), "1", "1", new DateTime(), "34e64f4f-07a3-4723-a660-27a1eef32f0d", "-1", "45eebe60-f844-40e1-92d5-c1cc1527b450", demissaodateTime, "56a231af-85fe-4511-aca6-8a823a0ee22a", string.Empty, string.Empty, string.Empty, "34e64f4f-07a3-4723-a660-27a1eef32f0d", "45eebe60-f844-40e1-92d5-c1cc1527b450", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", "deaultMen.gif", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true, string.Empty, idemp, isNew, "88ef540a-3a00-4187-9cd8-89bd5877e692", "-1", "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c", "Full-Time", shortName, 1, "0", string.Empty, string.Empty, Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage), 0, "0", string.Empty, 0, 0, 0, string.Empty, 0, "1", 0, "", "", "", "34e64f4f-07a3-4723-a660-27a1eef32f0d", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1),
                    "", "", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, "", "623e6c22-5f51-469d-851e-818b95d5bf32", "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "",
                    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "") != "-1")
                {
                    cont++;
                }
            }

            // Runs once after every row is processed, so cached employee and department data pick
            // up all the inserts together.
            RefreshEmployeesDepartmentsData(true, true);

            // The same audit message is built in each of the four languages that addSystemAudit
            // stores.
            string logMsgPT = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "Sendys");
            string logMsgEN = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "Sendys");
            string logMsgFR = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "Sendys");
            string logMsgES = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "Sendys");

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logMsgPT, logMsgEN, logMsgFR, logMsgES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            // The success message reports only the rows whose add or update did not return "-1".
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.DateAdded + " " + cont.ToString() + " " + time.track.resources.Resources.Localization.Resx.OfficialsSuccessfully, "Success");

        }

        /// <summary>
        /// Each line is cut at fixed character positions. Example: in a 140-character line, NumEmp
        /// is characters 8–16 and Dep is 113–114, and SubDep takes the 6 characters from 134 to the
        /// end.
        /// </summary>
        private void processDocument(ArrayList readedLines)
        {

            foreach (string line in readedLines)
            {

                string CodFirma = line.Substring(0, 4).Trim();
                string AnoFirma = line.Substring(4, 4).Trim();
                string NumEmp = line.Substring(8, 9).Trim();
                string NomeEmp = line.Substring(17, 60).Trim();
                string DataAdmissao = line.Substring(77, 8).Trim();
                string DataDemissao = line.Substring(85, 8).Trim();
                string CodSituacaoEmp = line.Substring(93, 10).Trim();
                string UltimaAlteracao = line.Substring(103, 10).Trim();
                string Dep = line.Substring(113, 2).Trim();
                string LoginUltimaAlteracao = line.Substring(115, 19).Trim();
                // A line shorter than 134 characters makes Substring throw.
                // ASPxButtonConsult_Click catches this and shows the incoherent-file alert.
                string SubDep = line.Substring(134, line.Length - 134).Trim();


                dtExcel7.Rows.Add(CodFirma, AnoFirma, NumEmp, NomeEmp, Dep, SubDep, DataAdmissao, DataDemissao, CodSituacaoEmp, UltimaAlteracao, LoginUltimaAlteracao);

            }

        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName drops any directory part of the client's file name. The file lands
            // directly in tempPath, and the full path is stored for the consult step.
            SendysImportFileName = tempPath + "\\" + System.IO.Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(SendysImportFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // The import button is enabled before parsing starts, so it stays enabled even when
            // reading the file fails.
            ButtonImport.Enabled = true;
            try
            {

                // Reads the file saved by the last upload in this session.
                ArrayList ar = readCSVText(SendysImportFileName);

                // Clears the existing dtExcel7 first, so consulting twice in a session does not
                // add the rows again.
                dtExcel7.Rows.Clear();
                processDocument(ar);

                ASPxGridView1.DataSource = dtExcel7;
                ASPxGridView1.DataBind();

            }
            catch (Exception)
            {
                // Any read or parse error ends here. Rows added before the failing line remain in
                // dtExcel7.
                ShowAlertBox(Resources.Localization.Resx.ErrorLoadingEmployeesFileIncoherent, "Error");
            }

        }

    }
}
