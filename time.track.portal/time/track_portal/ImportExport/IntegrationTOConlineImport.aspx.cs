/*
 * Loads an Excel sheet of employees, lets the user pick rows in a grid, and creates or updates
 * employees from the picked rows; it can also download a blank template or the current employee
 * list as Excel. The upload handler saves the file and records its path in
 * IntegrationTOConlineImportFileName. The Consult button reads the first sheet into dtTOConline,
 * gives each row a random "id" key and binds the grid, and Page_Load re-binds that table on every
 * later postback and callback. The Import button reads the selected grid rows by column position
 * and checks licence limits before writing any employee. Upload, consult and import must run in
 * that order, because each step reads what the one before it stored.
 */
using ExcelDataReader;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using logic = time.track.logic;
using Resources = time.track.resources.Resources;

namespace time.track_portal.ImportExport
{
using Common = time.track.utils.Shared;
    public partial class IntegrationTOConlineImport : BasePageExtended
    {


        /// <summary>
        /// Full server path of the last uploaded file. It is kept through
        /// GetSessionValue/SetSessionValue under one fixed key, so the path written by
        /// UploadControl_FileUploadComplete is the one that ASPxButtonConsult_Click opens on a
        /// later request.
        /// </summary>
        public string IntegrationTOConlineImportFileName
        {
            get { return GetSessionValue<string>("IntegrationTOConlineImportFileName"); }
            set { SetSessionValue("IntegrationTOConlineImportFileName", value); }
        }
        /// <summary>
        /// Runs on every request. It checks access, sets the localized texts, and then either does
        /// first-visit setup or re-binds the grid to the parsed sheet.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The second argument is true on cloud installs or when the licence has the
            // exportation module. When ValidateUserAccess returns false, the rest of the page
            // setup is skipped.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            // This runs on postbacks and callbacks too, so the breadcrumb, menu highlight and
            // button text are set on every request and not only on the first.
            loadLanguageResources();

            // The first plain GET only records a page-view audit and refreshes the temporary
            // folder that later receives the uploaded file.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TOConline", "");
                UpdateTempPath();
            }
            else
            {
                // The grid must be given its data source again on each postback and callback.
                // Without this, selection, paging and GetDataRow in the click handlers would have
                // no rows to work on. When no sheet has been consulted yet, the table is null and
                // the grid is left unbound.
                if (dtTOConline != null)
                {
                    // The key must be the random "id" column added in ASPxButtonConsult_Click. The
                    // sheet itself has no column that is guaranteed to be unique, and selection is
                    // tracked by this key.
                    ASPxGridView1.KeyFieldName = "id";
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtTOConline;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Sets the breadcrumb, the active menu entries and the header and button captions. The
        /// header uses the fixed text "TOConline" and is not localized.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "TOConline");
            SetActiveMenuItems("ParentImportExport", "TOConlineImport");

            PageHeaderLabel.Text = "TOConline";
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }

        /// <summary>
        /// Imports the grid rows the user selected. It first counts how many selected rows would be
        /// new employees and rejects the whole import if either licence limit would be exceeded. It
        /// then inserts or updates each valid row, guided by the two checkboxes, refreshes the
        /// cached employee and department data, and writes a system audit entry in four languages.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A sheet with zero rows or a single row is treated as having nothing to import. With
            // ExcelDataReader's default reading, a header line counts as a data row, so a sheet
            // holding only a header row ends here.
            if (dtTOConline == null || dtTOConline.Rows.Count <= 1)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                // The array is sized by the selection count and then filled with the indexes of
                // the visible rows whose selection box is ticked, in grid order. For example, if
                // rows 0, 3 and 4 are ticked, the array becomes [0, 3, 4].
                int[] rows = new int[ASPxGridView1.Selection.Count];
                int c = 0;
                for (int i = 0; i < ASPxGridView1.VisibleRowCount; i++)
                {
                    if (ASPxGridView1.Selection.IsRowSelected(i) == true)
                    {
                        rows[c] = i;
                        c++;
                    }
                }

                int numNewEmployees = 0;
                if (rows.Length > 0)
                {
                    // Loads the existing employees once, so the new-employee count below can look
                    // each number up in memory without a query per row.
                    DataTable dtEmployees = TimeTrackLogic.Logic.DbMethods.getAllEmployeesDetails("4a4ba34f-3395-4544-843c-db227dd9c1fb", true, false);
                    Common.Log.Debug("Check employees limit");
                    foreach (int r in rows)
                    {
                        DataRow row = ASPxGridView1.GetDataRow(r);

                        int employeeNumber = -1;
                        // A row counts as new only when column 0 parses as an integer, column 1
                        // (the name) is not empty, and no loaded employee has that number.
                        // Example: selected numbers 5, 7 and "abc", with employee 5 already
                        // present, give a count of 1.
                        if (int.TryParse(row[0].ToString(), out employeeNumber) == true && row[1].ToString() != "" && dtEmployees.Select($"number = '{employeeNumber}'").Length == 0)
                            numNewEmployees++;
                    }
                }

                // Total employees plus new ones must not exceed UsersLimit. Example: 48 existing
                // and 3 new give 51, which is over a limit of 50, so the import stops; 2 new give
                // 50, which passes. This check also runs when nothing is selected, with a new
                // count of 0.
                if (TimeTrackLogic.Logic.DbMethods.getEmployeesCount() + numNewEmployees > TimeTrackLogic.fLicence.UsersLimit)
                {
                    ShowAlertBox(string.Format(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName, TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                    return;
                }

                // Cloud installs are also checked against the user count across the whole
                // database. Here reaching the limit already fails: 48 + 2 = 50 against
                // UsersLimitCloud 50 is rejected.
                if (TimeTrackLogic.IsCloud())
                {
                    int CurrentUsers = TimeTrackLogic.Logic.DbMethods.GetNumberOfUsersCloud();
                    if (CurrentUsers + numNewEmployees >= TimeTrackLogic.fLicence.UsersLimitCloud)
                    {
                        Common.Log.Debug(string.Format("Current users in all database: {0}. Licence limit: {1}", CurrentUsers, TimeTrackLogic.fLicence.UsersLimitCloud));
                        ShowAlertBox(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                        return;
                    }
                }

                // Past this point the licence checks have passed. Rows are written one at a time,
                // so if an exception is thrown partway through, the rows already handled have
                // already been passed to AddOrUpdateEmployee.
                if (rows.Length > 0)
                {
                    Common.Log.Debug("Proccess TOConline file");
                    foreach (int r in rows)
                    {
                        DataRow row = ASPxGridView1.GetDataRow(r);

                        int employeeNumber = -1;
                        // This is the same validity filter as the count above, without the
                        // existence test. Existing numbers are sent to the update branch, and rows
                        // with a non-numeric number or an empty name are silently skipped.
                        if (int.TryParse(row[0].ToString(), out employeeNumber) == true && row[1].ToString() != "")
                        {
                            // The current time is read once per row. The defaults below are built
                            // from it and later compared back to it, and taking two separate
                            // readings could make those equality tests fail.
                            DateTime date = DateTime.Now;
                            Common.Log.Debug("Process number: " + employeeNumber.ToString());

                            string name = row[1].ToString();
                            // These defaults also act as markers. A birth date of exactly one year
                            // before date, or a join date equal to date, means the sheet gave no
                            // value, and the update branch then keeps the stored value instead.
                            DateTime dateBirth = date.AddYears(-1);
                            DateTime joinDate = date;
                            int gender = 0;
                            // This fixed department identifier is used when column 34 gives no
                            // department, or when its name cannot be found.
                            string idDepartment = "623e6c22-5f51-469d-851e-818b95d5bf33";
                            string identityTicket = "";
                            string fiscalNumber = "";
                            string socialSecurity = "";
                            string address = "";
                            string postalCode = "";
                            // This is the default city identifier. The update branch compares
                            // against this exact literal to decide that no city came from the
                            // sheet and that the stored city should be kept.
                            string idCity = "34e64f4f-07a3-4723-a660-27a1eef32f0d";
                            string personalPhone = "";
                            string personalMobile = "";
                            string personalMail = "";
                            bool enable = true;
                            // The device name starts out equal to the name. Because of that, the
                            // update branch always sees it as unchanged and keeps the stored
                            // device name.
                            string deviceName = name;

                            // Columns are read by position only, so the header texts in the sheet
                            // are never checked. A column past the end of the sheet leaves the
                            // default in place, but a present, empty cell replaces it with "".
                            fiscalNumber = dtTOConline.Columns.Count > 3 ? row[3].ToString() : fiscalNumber;
                            socialSecurity = dtTOConline.Columns.Count > 2 ? row[2].ToString() : socialSecurity;


                            // Column 4 is the join date. A value that Convert.ToDateTime cannot
                            // parse is ignored, and the join date stays equal to the current time.
                            if (dtTOConline.Columns.Count > 4 && row[4].ToString() != "")
                            {
                                try
                                {
                                    joinDate = Convert.ToDateTime(row[4]);
                                }
                                catch { }
                            }

                            // Column 8 is the birth date. An unparsable value is swallowed and
                            // leaves the one-year-ago default, which the update branch then treats
                            // as "not given".
                            if (dtTOConline.Columns.Count > 8 && row[8].ToString() != "")
                            {
                                try
                                {
                                    dateBirth = Convert.ToDateTime(row[8]);
                                }
                                catch { }
                            }
                            // Column 9 is the identity card number, taken only when the cell is
                            // not empty.
                            if (dtTOConline.Columns.Count > 9 && row[9].ToString() != "")
                            {
                                identityTicket = row[9].ToString();
                            }
                            // Column 10 is the gender, where 0 is masculine and 1 is feminine. A
                            // cell that cannot be read leaves the default of 0.
                            if (dtTOConline.Columns.Count > 10 && row[10].ToString() != "")
                            {
                                int tempGender = -1;
                                // Numeric values above 1 are forced to 0, so "2" becomes 0 while
                                // "1" stays 1.
                                if (int.TryParse(row[10].ToString(), out tempGender))
                                {
                                    gender = tempGender;
                                    if (gender > 1)
                                        gender = 0;
                                }
                                else
                                {
                                    // Text forms are compared without regard to case. For example,
                                    // "MASC", "m." and "masculino" give 0, "Fem" or "F." give 1,
                                    // and any other word keeps 0.
                                    if (row[10].ToString().Equals("masculino", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("m.", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("masc.", StringComparison.OrdinalIgnoreCase)
                                        || row[10].ToString().Equals("m", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("masc", StringComparison.OrdinalIgnoreCase))
                                        gender = 0;
                                    else
                                    if (row[10].ToString().Equals("feminino", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("f.", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("fem.", StringComparison.OrdinalIgnoreCase)
                                        || row[10].ToString().Equals("f", StringComparison.OrdinalIgnoreCase) || row[10].ToString().Equals("fem", StringComparison.OrdinalIgnoreCase))
                                        gender = 1;
                                }
                            }

                            // Columns 16 and 17 hold the address and postal code. An empty cell
                            // gives "", which the update branch replaces with the stored value.
                            address = dtTOConline.Columns.Count > 16 ? row[16].ToString() : address;
                            postalCode = dtTOConline.Columns.Count > 17 ? row[17].ToString() : postalCode;

                            // Column 18 may hold either a city identifier or a city name. A value
                            // that parses as a Guid is used as it is, without a lookup.
                            if (dtTOConline.Columns.Count > 18 && row[18].ToString() != "")
                            {
                                Guid idCityTmp;
                                if (Guid.TryParse(row[18].ToString(), out idCityTmp))
                                {
                                    idCity = idCityTmp.ToString();
                                }
                                else
                                {
                                    // A name is resolved with a database lookup, and the first
                                    // matching city is taken. When nothing matches, the default
                                    // city identifier remains.
                                    DataTable dtCities = TimeTrackLogic.Logic.DbMethods.getCitiesByName(row[18].ToString());
                                    if (dtCities != null && dtCities.Rows.Count > 0)
                                    {
                                        idCity = dtCities.Rows[0]["idCity"].ToString();
                                    }
                                }
                            }

                            // Columns 20, 21 and 22 are the personal e-mail, home phone and mobile
                            // phone.
                            personalMail = dtTOConline.Columns.Count > 20 ? row[20].ToString() : personalMail;
                            personalPhone = dtTOConline.Columns.Count > 21 ? row[21].ToString() : personalPhone;
                            personalMobile = dtTOConline.Columns.Count > 22 ? row[22].ToString() : personalMobile;


                            // Column 34 gives the department, either as a Guid string or as a
                            // department name.
                            if (dtTOConline.Columns.Count > 34 && row[34].ToString() != "")
                            {
                                Guid idDepartmentTemp;
                                if (Guid.TryParse(row[34].ToString(), out idDepartmentTemp))
                                {
                                    idDepartment = idDepartmentTemp.ToString();
                                }
                                else
                                {
                                    // The name is trimmed before the lookup, so stray spaces in
                                    // the cell do not prevent a match. The first matching
                                    // department row is used.
                                    var departmentDetails = TimeTrackLogic.Logic.DbMethods.GetDepartmentDataTableByName(row[34].ToString().Trim());
                                    if (departmentDetails != null && departmentDetails.Rows.Count > 0)
                                    {
                                        idDepartment = departmentDetails.Rows[0]["idDepartment"].ToString();
                                    }
                                }
                            }

                            // Columns 35 and 36 hold the insurance type and the insurance company.
                            // Each overwrites the empty default only when its cell is not empty.
                            var insuranceType = "";
                            if (dtTOConline.Columns.Count > 35 && row[35] != null && row[35].ToString() != "")
                            {
                                insuranceType = row[35].ToString();
                            }

                            var insuranceCompany = "";
                            if (dtTOConline.Columns.Count > 36 && row[36] != null && row[36].ToString() != "")
                            {
                                insuranceCompany = row[36].ToString();
                            }

                            // The employee number alone decides between the update branch and the
                            // insert branch.
                            DataTable dtEmployee = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(employeeNumber, true, false);
                            if (dtEmployee != null && dtEmployee.Rows.Count > 0)
                            {
                                // When the update checkbox is off, an existing number is only
                                // logged and left unchanged.
                                if (!ASPxCheckBoxUpdateEmployees.Checked)
                                    Common.Log.Debug("Number exists, ignore update");
                                else
                                {
                                    Common.Log.Debug("Number exists, Update employee");
                                    // The stored dependence number is reused. A missing or
                                    // non-integer value falls back to 0, and the conversion error
                                    // is swallowed.
                                    int idDependenceNumber = 0;
                                    try
                                    {
                                        if (dtEmployee.Rows[0]["dependenceNumber"] != null && dtEmployee.Rows[0]["dependenceNumber"].ToString() != "")
                                            idDependenceNumber = Convert.ToInt32(dtEmployee.Rows[0]["dependenceNumber"]);
                                    }
                                    catch { }

                                    // The birth date is still the one-year-ago marker, meaning the
                                    // sheet gave none, so the stored birth date is used when there
                                    // is one.
                                    if (dateBirth == date.AddYears(-1) && dtEmployee.Rows[0]["dateBirth"].ToString() != "")
                                        dateBirth = Convert.ToDateTime(dtEmployee.Rows[0]["dateBirth"]);

                                    // The join date still equals the row's capture time, so the
                                    // sheet gave none, and the stored join date is kept.
                                    if (joinDate == date && dtEmployee.Rows[0]["joinDate"].ToString() != "")
                                        joinDate = Convert.ToDateTime(dtEmployee.Rows[0]["joinDate"]);

                                    // A gender of 0, whether it was defaulted or read from the
                                    // sheet, is replaced by the stored gender. Only a 1 from the
                                    // sheet changes what is stored.
                                    if (gender == 0)
                                        gender = Convert.ToInt32(dtEmployee.Rows[0]["gender"]);

                                    // The sheet has no deficiency column, so the stored value is
                                    // carried over, with 0 used when it is missing or unreadable.
                                    int deficiency = 0;
                                    try
                                    {
                                        if (dtEmployee.Rows[0]["deficiency"] != null && dtEmployee.Rows[0]["deficiency"].ToString() != "")
                                            deficiency = Convert.ToInt32(dtEmployee.Rows[0]["deficiency"]);
                                    }
                                    catch { }

                                    // Both "-1" and an empty string count as no value for the
                                    // identity card and fiscal numbers, and the stored values are
                                    // kept.
                                    if (identityTicket == "-1" || identityTicket == "")
                                        identityTicket = dtEmployee.Rows[0]["identityTicket"].ToString();

                                    if (fiscalNumber == "-1" || fiscalNumber == "")
                                        fiscalNumber = dtEmployee.Rows[0]["fiscalNumber"].ToString();

                                    // Each blank personal field below falls back to the employee's
                                    // stored value, so empty cells never wipe existing data.
                                    if (socialSecurity == "")
                                        socialSecurity = dtEmployee.Rows[0]["socialSecurity"].ToString();

                                    if (address == "")
                                        address = dtEmployee.Rows[0]["address"].ToString();

                                    if (postalCode == "")
                                        postalCode = dtEmployee.Rows[0]["postalCode"].ToString();

                                    // This is the exact literal the city started with, meaning
                                    // neither a Guid nor a known city name was found, so the
                                    // stored city is kept.
                                    if (idCity == "34e64f4f-07a3-4723-a660-27a1eef32f0d")
                                        idCity = dtEmployee.Rows[0]["city"].ToString();

                                    if (personalPhone == "")
                                        personalPhone = dtEmployee.Rows[0]["personalHousePhone"].ToString();

                                    if (personalMobile == "")
                                        personalMobile = dtEmployee.Rows[0]["personalMobilePhone"].ToString();

                                    if (personalMail == "")
                                        personalMail = dtEmployee.Rows[0]["personalEmail"].ToString();

                                    // Because deviceName was set from the name, this test is
                                    // always true in this branch, and the stored device name is
                                    // always kept.
                                    if (deviceName == "" || deviceName == name)
                                        deviceName = dtEmployee.Rows[0]["deviceName"].ToString();

                                    // Starts from the global ignore-holidays parameter and
                                    // switches to the employee's stored flag when one is present
                                    // and convertible. A conversion error restores the global
                                    // value.
                                    bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    try
                                    {
                                        if (dtEmployee.Rows[0]["ignoreHolidays"] != null && dtEmployee.Rows[0]["ignoreHolidays"].ToString() != "")
                                            ignoreHolidays = Convert.ToBoolean(dtEmployee.Rows[0]["ignoreHolidays"]);
                                    }
                                    catch { ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays; }

                                    // This follows the same rule as ignoreHolidays, this time for
                                    // the per-employee extra-hours flag.
                                    bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    try
                                    {
                                        if (dtEmployee.Rows[0]["ignoreExtraHours"] != null && dtEmployee.Rows[0]["ignoreExtraHours"].ToString() != "")
                                            ignoreExtraHours = Convert.ToBoolean(dtEmployee.Rows[0]["ignoreExtraHours"]);
                                    }
                                    catch { ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours; }

                                    // Fields the sheet does not cover are passed through from the
                                    // stored row unchanged. The direct Convert calls on stored
                                    // date, integer and boolean columns throw if a value is DBNull
                                    // or cannot be parsed. That aborts the whole import through
                                    // the outer catch, and the rows already handled stay written.
                                    TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(employeeNumber, name, gender, deficiency, dateBirth,
                                           idDepartment, fiscalNumber, identityTicket, Convert.ToDateTime(dtEmployee.Rows[0]["identityTicketDate"]), dtEmployee.Rows[0]["identityTicketCity"].ToString(),
                                           dtEmployee.Rows[0]["passportNumber"].ToString(), dtEmployee.Rows[0]["passportCountry"].ToString(), joinDate, dtEmployee.Rows[0]["nationality"].ToString(), address, postalCode,
                                           dtEmployee.Rows[0]["companyMobilePhone"].ToString(), idCity, dtEmployee.Rows[0]["country"].ToString(), personalPhone, personalMobile, personalMail, dtEmployee.Rows[0]["companyPhone"].ToString(), dtEmployee.Rows[0]["companyEmail"].ToString(),
                                           dtEmployee.Rows[0]["password"].ToString(), dtEmployee.Rows[0]["photo"].ToString(),
                                           dtEmployee.Rows[0]["emergencyName1"].ToString(), dtEmployee.Rows[0]["emergencyPhone1"].ToString(), dtEmployee.Rows[0]["emergencyName2"].ToString(), dtEmployee.Rows[0]["emergencyPhone2"].ToString(),
                                           dtEmployee.Rows[0]["bloodType"].ToString(), enable, dtEmployee.Rows[0]["notes"].ToString(), dtEmployee.Rows[0]["idEmployees"].ToString(), false, dtEmployee.Rows[0]["idProfile"].ToString(),
                                           socialSecurity, dtEmployee.Rows[0]["idAcademicDegree"].ToString(), dtEmployee.Rows[0]["workType"].ToString(), deviceName, Convert.ToInt32(dtEmployee.Rows[0]["devicePrivilege"]), dtEmployee.Rows[0]["minWeekHours"].ToString(),
                                           dtEmployee.Rows[0]["rhEmployeeNumber"].ToString(), dtEmployee.Rows[0]["activeDirName"].ToString(), Convert.ToInt32(dtEmployee.Rows[0]["hoursPackage"]), Convert.ToInt32(dtEmployee.Rows[0]["maritalStatus"]), dtEmployee.Rows[0]["vigilantNumber"].ToString(),
                                           dtEmployee.Rows[0]["nib"].ToString(), Convert.ToInt32(dtEmployee.Rows[0]["typeID1"]), Convert.ToInt32(dtEmployee.Rows[0]["typeID2"]), idDependenceNumber, dtEmployee.Rows[0]["initials"].ToString(),
                                           Convert.ToInt32(dtEmployee.Rows[0]["removeLunchHour"]), dtEmployee.Rows[0]["price"].ToString(), Convert.ToInt32(dtEmployee.Rows[0]["removeLunchHourWithoutMoviments"]),
                                           dtEmployee.Rows[0]["nib2"].ToString(), dtEmployee.Rows[0]["nib3"].ToString(), dtEmployee.Rows[0]["nib4"].ToString(), dtEmployee.Rows[0]["workCity"].ToString(),
                                           ignoreHolidays, Convert.ToDateTime(dtEmployee.Rows[0]["publicFunctionJoinDate"]), dtEmployee.Rows[0]["professionalSituation"].ToString(), dtEmployee.Rows[0]["numberProfessionalSituation"].ToString(),
                                           ignoreExtraHours, false, 0, 0, 0, false, false, "", true, true,
                                           dtEmployee.Rows[0]["companyNumber"].ToString(), dtEmployee.Rows[0]["idCostCenter"].ToString(), dtEmployee.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(), dtEmployee.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(),
                                           insuranceType, insuranceCompany, dtEmployee.Rows[0]["insurancePolicy"].ToString(), Convert.ToDateTime(dtEmployee.Rows[0]["insuranceStartDate"]),
                                           Convert.ToDateTime(dtEmployee.Rows[0]["insuranceEndDate"]), Convert.ToDateTime(dtEmployee.Rows[0]["exitDate"]),
                                           Convert.ToDateTime(dtEmployee.Rows[0]["a1"]), Convert.ToBoolean(dtEmployee.Rows[0]["differentTypeExtraHours"]),  Convert.ToBoolean(dtEmployee.Rows[0]["dislocated"]),
                                           dtEmployee.Rows[0]["measure"].ToString(), dtEmployee.Rows[0]["measureDescription"].ToString(),
                                           dtEmployee.Rows[0]["humanResourcesArea"].ToString(), dtEmployee.Rows[0]["humanResourcesAreaDescription"].ToString(),
                                           dtEmployee.Rows[0]["humanResourcesSubarea"].ToString(), dtEmployee.Rows[0]["humanResourcesSubareaDescription"].ToString(),
                                           dtEmployee.Rows[0]["employeeGroup"].ToString(), dtEmployee.Rows[0]["employeeGroupDescription"].ToString(), dtEmployee.Rows[0]["employeeSubgroup"].ToString(), dtEmployee.Rows[0]["employeeSubgroupDescription"].ToString(),
                                           dtEmployee.Rows[0]["processingArea"].ToString(), dtEmployee.Rows[0]["processingAreaDescription"].ToString(),       
                                           dtEmployee.Rows[0]["position"].ToString(), dtEmployee.Rows[0]["positionDescription"].ToString(), dtEmployee.Rows[0]["profession"].ToString(), dtEmployee.Rows[0]["professionDescription"].ToString(),
                                           Convert.ToBoolean(dtEmployee.Rows[0]["isPensioner"]), Convert.ToBoolean(dtEmployee.Rows[0]["isDeceased"]), true, "", true, true, "");
                                }
                            }
                            else
                            {
                                // When the add checkbox is off, a new number is only logged and no
                                // employee is created.
                                if (!ASPxCheckBoxAddEmployee.Checked)
                                    Common.Log.Debug("Number does no exists, ignore insert");
                                else
                                {
                                    // New device names are cut to at most 10 characters. For
                                    // example, "Maria Silva Santos" becomes "Maria Silv".
                                    if (deviceName.Length > 10)
                                        deviceName = deviceName.Substring(0, 10);

                                    // Everything the sheet does not supply is filled with empty
                                    // strings, zeros, fixed identifiers or the current time. The
                                    // exit date is set to 31 December 2100, which the export below
                                    // writes out as an empty cell.
                                    Common.Log.Debug("Number does not exists, insert employee");
                                    //insert new employee
                                    TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(employeeNumber, name, gender, 0, dateBirth,
                                                     idDepartment, fiscalNumber, identityTicket, DateTime.Now, "34e64f4f-07a3-4723-a660-27a1eef32f0d",
                                                     "", "45eebe60-f844-40e1-92d5-c1cc1527b450", joinDate, "56a231af-85fe-4511-aca6-8a823a0ee22a", address, postalCode,
                                                     "", idCity, "45eebe60-f844-40e1-92d5-c1cc1527b450", personalPhone, personalMobile, personalMail, "", "", "", "", "", "", "", "", "",
                                                    enable, "", "-1", true, "88ef540a-3a00-4187-9cd8-89bd5877e692",
                                                    socialSecurity, "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c", "", deviceName, 0, "", "", "", 0, 0, "", "", 0, 0, 0, "", 0, "0", 0, "", "", "",
                                                    "34e64f4f-07a3-4723-a660-27a1eef32f0d", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, DateTime.Now, "", "",
                                                    TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true,
                                                     "", "623e6c22-5f51-469d-851e-818b95d5bf32", "", "", insuranceType, insuranceCompany, "", DateTime.Now, DateTime.Now, new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false,
                                                     "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                                }
                            }
                        }
                    }
                    // Reloads the shared employee and department data so that other pages show the
                    // imported employees.
                    RefreshEmployeesDepartmentsData(true, false);

                    
                    // The same audit text is built in Portuguese, English, French and Spanish,
                    // each with "TOConline" inserted into the localized format.
                    string audit_strPT = string.Format(logic.Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "TOConline");
                    string audit_strEN = string.Format(logic.Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "TOConline");
                    string audit_strFR = string.Format(logic.Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "TOConline");
                    string audit_strES = string.Format(logic.Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "TOConline");
                    // The audit is recorded under the logged-in user's id, with "Portal" as the
                    // source.
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", audit_strPT, audit_strEN, audit_strFR, audit_strES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    // Success is reported even when every selected row was skipped, because it was
                    // invalid or because its checkbox was off.
                    ShowAlertBox(Resources.Localization.Resx.ProcessImportCompleted, "Success");
                }
                else
                {
                    // Reached when the sheet has rows but none of them is selected.
                    ShowAlertBox(Resources.Localization.Resx.SelectAtLeastOneUserToImport, "Warning");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a stored value that cannot be converted during an update,
                // ends the import with a generic error. The exception is logged.
                Common.Log.Error("Error import users from TOConline", ex);
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        /// <summary>
        /// Downloads an empty Excel sheet with the 44 localized headers used for employee import
        /// and export. No data rows are added.
        /// </summary>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // The column order must match ASPxButtonExportCurrentExcel_Click, since both
                // produce the same layout. Note that the import above reads the sheet by fixed
                // positions, not by these headers.
                DataTable dtImport = new DataTable();
                dtImport.Columns.Add(Resources.Localization.Resx.Number, typeof(int));
                dtImport.Columns.Add(Resources.Localization.Resx.Name, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.DateBirth, typeof(DateTime));
                dtImport.Columns.Add(Resources.Localization.Resx.AdmissionDate, typeof(DateTime));
                dtImport.Columns.Add(Resources.Localization.Resx.Gender, typeof(int));
                dtImport.Columns.Add(Resources.Localization.Resx.MaritalStatus, typeof(int));
                dtImport.Columns.Add(Resources.Localization.Resx.Department, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.IdentityCard, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.ExpirationDate, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.FiscalNumber, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.SocialSecurity, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Passport, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.ErpCode, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.NIB, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Address, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.PostalCode, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.City, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Nationality, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Phone, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.MobilePhone, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Email, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.CompanyPhone, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.CompanyMobilePhone, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.CompanyEmail, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Enable, typeof(int));
                dtImport.Columns.Add(Resources.Localization.Resx.DeviceName, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.DatePublicServiceEntry, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.ProfessionalSituation, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.NumberProfessionalSituation, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.Card, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.CityOfWork, typeof(string));
                dtImport.Columns.Add("QRCode", typeof(string));
                dtImport.Columns.Add("Login", typeof(string));
                dtImport.Columns.Add("Password", typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.CompanyName, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.TypeOfInsurance, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.InsuranceCompany, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.PolicyNo, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.InsuranceStartDate, typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.InsuranceEndDate, typeof(string));
                dtImport.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                dtImport.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                dtImport.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                dtImport.Columns.Add(Resources.Localization.Resx.ExitDate, typeof(string));
                // Errors while building or sending the file are only logged, and the user gets no
                // alert.
                DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dtImport);
            }
            catch (Exception ex)
            {
                Common.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Exports the current employees in the same 44-column layout as the template. Placeholder
        /// dates and zero card codes are turned into empty cells, so the sheet shows only real
        /// values.
        /// </summary>
        protected void ASPxButtonExportCurrentExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Fetches the employees that the logged-in user is allowed to export.
                DataTable dtEmployee = TimeTrackLogic.Logic.DbMethods.GetAllEmployeesToExport(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true);
                // When there are no employees, no file is sent and no message is shown.
                if (dtEmployee != null && dtEmployee.Rows.Count > 0)
                {
                    // This is the same column list as the template, and it must stay in the same
                    // order as the values passed to Rows.Add below.
                    DataTable dtImport = new DataTable();
                    dtImport.Columns.Add(Resources.Localization.Resx.Number, typeof(int));
                    dtImport.Columns.Add(Resources.Localization.Resx.Name, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.DateBirth, typeof(DateTime));
                    dtImport.Columns.Add(Resources.Localization.Resx.AdmissionDate, typeof(DateTime));
                    dtImport.Columns.Add(Resources.Localization.Resx.Gender, typeof(int));
                    dtImport.Columns.Add(Resources.Localization.Resx.MaritalStatus, typeof(int));
                    dtImport.Columns.Add(Resources.Localization.Resx.Department, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.IdentityCard, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.ExpirationDate, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.FiscalNumber, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.SocialSecurity, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Passport, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.ErpCode, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.NIB, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Address, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.PostalCode, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.City, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Nationality, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Phone, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.MobilePhone, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Email, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.CompanyPhone, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.CompanyMobilePhone, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.CompanyEmail, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Enable, typeof(int));
                    dtImport.Columns.Add(Resources.Localization.Resx.DeviceName, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.DatePublicServiceEntry, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.ProfessionalSituation, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.NumberProfessionalSituation, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.Card, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.CityOfWork, typeof(string));
                    dtImport.Columns.Add("QRCode", typeof(string));
                    dtImport.Columns.Add("Login", typeof(string));
                    dtImport.Columns.Add("Password", typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.CompanyName, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.TypeOfInsurance, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.InsuranceCompany, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.PolicyNo, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.InsuranceStartDate, typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.InsuranceEndDate, typeof(string));
                    dtImport.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                    dtImport.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                    dtImport.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                    dtImport.Columns.Add(Resources.Localization.Resx.ExitDate, typeof(string));

                    // Each stored row is normalized into one export row. testDate is reused as the
                    // parse target for every date.
                    for (int i = 0; i < dtEmployee.Rows.Count; i++)
                    {
                        string identityTicketDate = "";
                        // The identity card expiry is written only when its year is after 2000.
                        // For example, 2015-07-10 is written as "2015-07-10", while 1999-05-03 or
                        // 2000-06-01 give an empty cell.
                        DateTime testDate = Convert.ToDateTime(dtEmployee.Rows[i]["identityTicketDate"]);
                        if (testDate.Year > 2000)
                            identityTicketDate = testDate.ToString("yyyy-MM-dd");

                        // A stored card code of "0" means no card and is exported as an empty
                        // cell.
                        string card = dtEmployee.Rows[i]["card"].ToString();
                        if (card == "0")
                            card = "";
                        // QR codes follow the same rule: "0" is exported as empty.
                        string qrcode = dtEmployee.Rows[i]["qrcode"].ToString();
                        if (qrcode == "0")
                            qrcode = "";

                        // The public-service entry date is kept only when it parses and its year
                        // is after 1900, formatted as yyyy-MM-dd. Any other value gives an empty
                        // cell.
                        string publicFunctionJoinDate = dtEmployee.Rows[i]["publicFunctionJoinDate"].ToString();
                        if(publicFunctionJoinDate != "" && DateTime.TryParse(publicFunctionJoinDate, out testDate) == true)
                        {
                            if(testDate.Year > 1900)
                                publicFunctionJoinDate = testDate.ToString("yyyy-MM-dd");
                            else
                                publicFunctionJoinDate = "";
                        }
                        else
                            publicFunctionJoinDate = "";

                        // Exactly 1 January 2000 marks an unset insurance start date and becomes
                        // empty, as does any text that cannot be parsed.
                        string insuranceStartDate = dtEmployee.Rows[i]["insuranceStartDate"].ToString();
                        if (insuranceStartDate != "" && DateTime.TryParse(insuranceStartDate, out testDate) == true)
                        {
                            if(!(testDate.Day == 1 && testDate.Month == 1 && testDate.Year == 2000))
                               insuranceStartDate = testDate.ToString("yyyy-MM-dd");
                            else
                                insuranceStartDate = "";
                        }
                        else
                            insuranceStartDate = "";


                        // The insurance end date uses the same 1 January 2000 rule.
                        string insuranceEndDate = dtEmployee.Rows[i]["insuranceEndDate"].ToString();
                        if (insuranceEndDate != "" && DateTime.TryParse(insuranceEndDate, out testDate) == true)
                        {
                            if (!(testDate.Day == 1 && testDate.Month == 1 && testDate.Year == 2000))
                                insuranceEndDate = testDate.ToString("yyyy-MM-dd");
                            else
                                insuranceEndDate = "";
                        }
                        else
                            insuranceEndDate = "";

                        // The aptitude exam date uses the same 1 January 2000 rule.
                        string aptitudeExamDate = dtEmployee.Rows[i]["exameDate"].ToString();
                        if (aptitudeExamDate != "" && DateTime.TryParse(aptitudeExamDate, out testDate) == true)
                        {
                            if (!(testDate.Day == 1 && testDate.Month == 1 && testDate.Year == 2000))
                                aptitudeExamDate = testDate.ToString("yyyy-MM-dd");
                            else
                                aptitudeExamDate = "";
                        }
                        else
                            aptitudeExamDate = "";

                        // The aptitude exam expiry date uses the same 1 January 2000 rule.
                        string aptitudeExamExpirationDate = dtEmployee.Rows[i]["expirationDate"].ToString();
                        if (aptitudeExamExpirationDate != "" && DateTime.TryParse(aptitudeExamExpirationDate, out testDate) == true)
                        {
                            if (!(testDate.Day == 1 && testDate.Month == 1 && testDate.Year == 2000))
                                aptitudeExamExpirationDate = testDate.ToString("yyyy-MM-dd");
                            else
                                aptitudeExamExpirationDate = "";
                        }
                        else
                            aptitudeExamExpirationDate = "";

                        // Exactly 31 December 2100, the value given to new employees on insert,
                        // marks "no exit" and is exported as empty.
                        string exitDate = dtEmployee.Rows[i]["exitDate"].ToString();
                        if (exitDate != "" && DateTime.TryParse(exitDate, out testDate) == true)
                        {
                            if (!(testDate.Day == 31 && testDate.Month == 12 && testDate.Year == 2100))
                                exitDate = testDate.ToString("yyyy-MM-dd");
                            else
                                exitDate = "";
                        }
                        else
                            exitDate = "";


                        // Values must follow the column order above. The password column is always
                        // written as "", and the birth and join dates are converted directly, so a
                        // DBNull there throws and is caught below.
                        dtImport.Rows.Add(Convert.ToInt32(dtEmployee.Rows[i]["number"]), dtEmployee.Rows[i]["name"].ToString(), Convert.ToDateTime(dtEmployee.Rows[i]["dateBirth"]).ToString("yyyy-MM-dd"),
                            Convert.ToDateTime(dtEmployee.Rows[i]["joinDate"]).ToString("yyyy-MM-dd"),
                            Convert.ToInt32(dtEmployee.Rows[i]["gender"]), Convert.ToInt32(dtEmployee.Rows[i]["maritalStatus"]),
                            dtEmployee.Rows[i]["department"].ToString(), dtEmployee.Rows[i]["identityTicket"].ToString(), identityTicketDate,
                            dtEmployee.Rows[i]["fiscalNumber"].ToString(), dtEmployee.Rows[i]["socialSecurity"].ToString(), dtEmployee.Rows[i]["passportNumber"].ToString(),
                            dtEmployee.Rows[i]["rhEmployeeNumber"].ToString(), dtEmployee.Rows[i]["nib"].ToString(), dtEmployee.Rows[i]["address"].ToString(),
                            dtEmployee.Rows[i]["postalCode"].ToString(), dtEmployee.Rows[i]["city"].ToString(), dtEmployee.Rows[i]["nationality"].ToString(),
                            dtEmployee.Rows[i]["personalHousePhone"].ToString(), dtEmployee.Rows[i]["personalMobilePhone"].ToString(), dtEmployee.Rows[i]["personalEmail"].ToString(),
                            dtEmployee.Rows[i]["companyPhone"].ToString(), dtEmployee.Rows[i]["companyMobilePhone"].ToString(), dtEmployee.Rows[i]["companyEmail"].ToString(),
                            Convert.ToInt32(dtEmployee.Rows[i]["enable"]), dtEmployee.Rows[i]["deviceName"].ToString(), publicFunctionJoinDate,
                            dtEmployee.Rows[i]["professionalSituation"].ToString(), dtEmployee.Rows[i]["numberProfessionalSituation"].ToString(),
                            card, dtEmployee.Rows[i]["workCity"].ToString(), qrcode, dtEmployee.Rows[i]["username"].ToString(), "",
                            dtEmployee.Rows[i]["companyName"].ToString(), dtEmployee.Rows[i]["insuranceType"].ToString(), dtEmployee.Rows[i]["insuranceCompany"].ToString(),
                            dtEmployee.Rows[i]["insurancePolicy"].ToString(), insuranceStartDate, insuranceEndDate, dtEmployee.Rows[i]["aptitudeExam"].ToString(),
                            aptitudeExamDate, aptitudeExamExpirationDate, exitDate);
                    }
                    // The file is sent only after every row has been added.
                    DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dtImport);
                }
            }
            catch (Exception ex)
            {
                Common.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Stores the uploaded file in the temporary folder and records its full path for the
        /// Consult step.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName keeps only the file name, so a client path such as
            // C:\Users\x\staff.xlsx is saved as tempPath\staff.xlsx. A later upload with the same
            // name replaces the recorded path with that same location.
            IntegrationTOConlineImportFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationTOConlineImportFileName);
        }

        /// <summary>
        /// Reads the uploaded workbook into dtTOConline and rebuilds the grid so the user can pick
        /// rows to import.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // The import button is enabled as soon as Consult is clicked, even if reading the
                // file later fails.
                ButtonImport.Enabled = true;
                Common.Log.Debug("Process file: " + IntegrationTOConlineImportFileName);
                // A substring test is used, so ".xls" also matches ".xlsx" and ".xlsm". Files
                // without it are silently ignored.
                if (IntegrationTOConlineImportFileName.Contains(".xls"))
                {
                    // The stream is opened with read and write access, and both the stream and the
                    // reader are disposed when this block ends.
                    using (var stream = System.IO.File.Open(IntegrationTOConlineImportFileName, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // CreateReader detects the workbook format from the stream contents.
                        using (var reader = ExcelReaderFactory.CreateReader(stream))
                        {
                            // With no configuration, AsDataSet keeps the first line as data and
                            // names the columns Column0, Column1 and so on. The import therefore
                            // indexes the columns by position.
                            var importToDataSet = reader.AsDataSet();
                            if (importToDataSet.Tables.Count > 0)
                            {
                                // Only the first worksheet is used, and any other sheets are
                                // ignored.
                                dtTOConline = importToDataSet.Tables[0];

                                // Columns are rebuilt on every consult, because each workbook may
                                // have a different number of columns.
                                ASPxGridView1.Columns.Clear();
                                // The selection column's select-all box covers every page, not
                                // only the rows currently shown.
                                var checkBoxColumn = new DevExpress.Web.GridViewCommandColumn
                                {
                                    Caption = Resources.Localization.Resx.Select,
                                    Visible = true,
                                    ShowSelectCheckbox = true,
                                    ShowClearFilterButton = true,
                                    SelectAllCheckboxMode = DevExpress.Web.GridViewSelectAllCheckBoxMode.AllPages
                                };

                                ASPxGridView1.Columns.Add(checkBoxColumn);

                                // Each grid column is bound to the matching ExcelDataReader column
                                // name. Captions follow the same zero-based numbering, so "Coluna
                                // 0" shows Column0.
                                for (int c = 0; c < dtTOConline.Columns.Count; c++)
                                {
                                    var column = new DevExpress.Web.GridViewDataColumn
                                    {
                                        Caption = "Coluna " + c.ToString(),
                                        FieldName = "Column" + c.ToString(),
                                        Visible = true
                                    };

                                    ASPxGridView1.Columns.Add(column);
                                }

                                // The id column is added after the grid columns are built, so it
                                // is not shown as one of the "Coluna" columns.
                                dtTOConline.Columns.Add("id", typeof(string));
                                foreach (var dr in dtTOConline.Rows)
                                {
                                    ((DataRow)dr)["id"] = logic.Utils.RandomString(100);
                                    // Every row gets a 100-character random string as its key, and
                                    // the loop pauses 1 ms per row, so a 1000-row sheet takes at
                                    // least about one second here.
                                    Thread.Sleep(1);
                                }
                                // The id column is added to the grid but hidden, so the key is
                                // available without being displayed.
                                var column2 = new DevExpress.Web.GridViewDataColumn
                                {
                                    Caption = "id",
                                    FieldName = "id",
                                    Visible = false
                                };

                                ASPxGridView1.Columns.Add(column2);


                                ASPxGridView1.Visible = true;
                                // The key field is set before binding so that selection is tracked
                                // by the random id of each row.
                                ASPxGridView1.KeyFieldName = "id";
                                ASPxGridView1.DataSource = dtTOConline;
                                ASPxGridView1.DataBind();
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { Common.Log.Error("Error open: " + ex.Message, ex); }
        }
    }
}
