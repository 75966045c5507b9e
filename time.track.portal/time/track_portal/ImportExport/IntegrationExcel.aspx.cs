/*
 * Imports employee records from an uploaded Excel workbook and exports employee data back to Excel
 * in the same column layout. The upload handler saves the file under tempPath and keeps its path
 * in session. The consult button then reads the first sheet into dtExcel and builds a grid with a
 * selection column, one column per sheet column and a hidden random key. Page_Load binds that
 * table again on every postback and callback. The import button reads the selected rows by fixed
 * column position, checks licence limits, and then either updates existing employees, filling
 * blanks from stored values, or inserts new ones, together with cards, QR codes, portal logins and
 * vacation balances. The two export buttons write either an empty template or the current
 * employees, using the same column order the import reads.
 */
using System;
using DevExpress.Web;
using log4net;
using QRCoder;
using System.Web;
using System.Web.UI.WebControls;
using System.IO;
using time.track.logic;
using System.Data;
using time.track.resources;
using time.track.resources.Resources.Localization;
using Newtonsoft.Json.Linq;
using System.Linq;
using ExcelDataReader;
using static time.track.utils.Shared;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationExcel : BasePageExtended
    {
        /// <summary>
        /// Full path of the uploaded workbook, kept in session under a fixed key. The upload
        /// callback sets it and a later consult postback reads it, so it has to outlive a single
        /// request. It stays unset until a file has been uploaded.
        /// </summary>
        public string IntegrationExcelFileName
        {
            get { return GetSessionValue<string>("IntegrationExcelFileName"); }
            set { SetSessionValue("IntegrationExcelFileName", value); }
        }

        /// <summary>
        /// Checks access first, then loads localized texts. On a first GET it records the page-view
        /// audit and prepares the temp path, then stops. On every postback or callback it binds
        /// dtExcel to the grid again, so that the import handler's selection and GetDataRow calls
        /// have rows to work on.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The module flag is true on cloud installs; otherwise it is the licence's
            // ModuleExportation flag. If TimeTrackLogic is null, IsCloud() != true holds and the
            // null-coalescing gives false, so access is checked against false. If
            // ValidateUserAccess rejects the user, the rest of the page logic is skipped.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            loadLanguageResources();
                                    
            // Only the initial render takes this branch. It returns early, so no grid is bound
            // until a file has been consulted.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Microsoft Excel", "");
                UpdateTempPath();
                return;
            }



            // The key field must be the generated "id" column again, because the selection state
            // refers to rows by that key.
            if (dtExcel != null)
            {
                ASPxGridView1.KeyFieldName = "id";
                ASPxGridView1.DataSource = dtExcel;
                ASPxGridView1.DataBind();
            }           
        }



        /// <summary>
        /// Sets the breadcrumb, the active left-menu entries, the page header and the localized
        /// import button caption.
        /// </summary>
        private void loadLanguageResources()
        {
            //BreadcrumbUpdate
            UpdateBreadcrumbText(Resx.ImportExport, "Excel");
            //Left Menu Active
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcel");

            PageHeaderLabel.Text = "Excel";

            ButtonImport.Text = Resx.Import;
        }
                
        /// <summary>
        /// Imports the grid rows the user has selected. It first collects their visible indexes,
        /// then checks licence limits when adding employees is allowed, and then handles each row
        /// in turn: it parses columns 0 to 46, looks up the employee by number, and updates or
        /// inserts according to the two check boxes. Refresh, audit and a success alert follow only
        /// when at least one row was selected. Any exception that escapes the per-field try blocks
        /// stops the loop and shows a generic error, and rows already written before that point are
        /// not revisited.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // AsDataSet is called without header options, so the sheet's header row arrives as an
            // ordinary data row. A table with at most one row therefore has nothing to import.
            if(dtExcel == null || dtExcel.Rows.Count <= 1)
            {
                ShowAlertBox(Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {


                // The array is sized to the selection count, and the loop below fills it with grid
                // visible indexes. For example, with five visible rows of which rows 1 and 3 are
                // selected, rowSelected becomes [1, 3].
                int[] rowSelected = new int[ASPxGridView1.Selection.Count];
                int index = 0;

                for (int i = 0; i < ASPxGridView1.VisibleRowCount; i++)
                {
                    if (ASPxGridView1.Selection.IsRowSelected(i))
                    {
                        // Stops writing once the array is full, so a selection count smaller than
                        // the number of rows reported as selected cannot overflow the array.
                        if (rowSelected.Length > index)
                        {
                            rowSelected[index] = i;
                            index++;
                        }
                    }
                }


                //check employees limit
                int addedEmployeesNumber = 0;
                // Makes sure the "maximum logins" alert is shown once per import rather than once
                // for every row that hits the limit.
                bool messageShowed = false;
                // On cloud installs the login counter starts from the number of enabled users.
                // Each login created later in this handler adds one, and the total is compared
                // with NumberLoginsCloud. On other installs it starts at 0.
                if (TimeTrackLogic.IsCloud())
                {
                    addedEmployeesNumber = TimeTrackLogic.Logic.DbMethods.GetAllUsersEnable().Rows.Count;
                }

                // The limit checks run only when inserting new employees is allowed. Updates alone
                // never change the employee count.
                if (ASPxCheckBoxAddEmployee.Checked)
                {
                                
                    int lastEmployeeNumber = 0;
                    // Counts the selected rows that would become new employees: rows whose column
                    // 0 parses as an integer and whose column 1 (name) is not empty, and whose
                    // number has no match in the employee details table. These are the same
                    // filters the import loop applies below.
                    if (rowSelected.Length > 0)
                    {
                        var dtEmpDescriptor = TimeTrackLogic.Logic.DbMethods.getAllEmployeesDetails("4a4ba34f-3395-4544-843c-db227dd9c1fb", true, false);
                        Log.Debug("Check employees limit");
                        foreach (var rw in rowSelected)
                        {
                            DataRow row = ASPxGridView1.GetDataRow(rw);
                            int number = -1;
                            if (int.TryParse(row[0].ToString(), out number))
                            {
                                if (row[1].ToString() != "")
                                {
                                    // The number comes from int.TryParse, so the filter expression
                                    // built here contains only digits and an optional minus sign.
                                    if (dtEmpDescriptor.Select(string.Format("number = '{0}'", number)).Count() == 0)
                                    {
                                        lastEmployeeNumber++;
                                    }
                                }
                            }
                        }

                    }

                    // Blocks the whole import if existing plus new employees would exceed the
                    // licence limit. For example, with 48 employees, 3 new rows and a limit of 50,
                    // 48 + 3 = 51 > 50, so nothing is imported.
                    if (TimeTrackLogic.Logic.DbMethods.getEmployeesCount() + lastEmployeeNumber > TimeTrackLogic.fLicence.UsersLimit)
                    {
                        ShowAlertBox(String.Format(Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName, TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                        return;
                    }   

                    // Cloud installs also check a database-wide user count. This test uses >=, so
                    // reaching the cloud limit exactly is already rejected: 47 users + 3 new with
                    // a limit of 50 gives 50 >= 50 and blocks the import.
                    if (TimeTrackLogic.IsCloud())
                    {
                        int allUserCount = TimeTrackLogic.Logic.DbMethods.GetNumberOfUsersCloud();
                        if (allUserCount + lastEmployeeNumber >= TimeTrackLogic.fLicence.UsersLimitCloud)
                        {
                            Log.Debug(string.Format("Current users in all database: {0}. Licence limit: {1}", allUserCount, TimeTrackLogic.fLicence.UsersLimitCloud));
                            ShowAlertBox(Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                            return;
                        }
                    }
                }

                //Processar ficheiro selecionado em Excel
                if (rowSelected.Length > 0)
                {
                    Log.Debug("Proccess excel file");
                    // Each entry is a grid visible index. GetDataRow returns the underlying
                    // dtExcel row, and its columns are read by position in the order of the
                    // exported template.
                    foreach (var rw in rowSelected)
                    {
                        DataRow row = ASPxGridView1.GetDataRow(rw);
                        int number = -1;

                        // Rows whose column 0 is not an integer are skipped without a message.
                        // This includes the header row, because its first cell is text.
                        if (int.TryParse(row[0].ToString(), out number))
                        {

                            // A row with an empty name is skipped as well, whatever else it
                            // contains.
                            if (row[1].ToString() != "")
                            {
                                // Captured once per row. The defaults below are derived from it,
                                // and the update branch later compares fields with
                                // now.AddYears(...) and with now itself. Those equality tests only
                                // match an untouched default because they use this same instant.
                                DateTime now = DateTime.Now;

                                Log.Debug("Process number: " + number);


                                string name = row[1].ToString();
                                // Each field starts at a default. The update branch treats "still
                                // equal to its default" as "not supplied in the file" and then
                                // keeps the stored value instead, so changing any default here
                                // also means changing the matching test in the update branch.
                                DateTime dateBirth = now.AddYears(-1); 

                                DateTime joinDate = now; //row[3]

                                DateTime exitDate = new DateTime(2100, 12, 31);

                                int gender = 0;
                                int MaritalStatus = 0;

                                string idDepartment = "623e6c22-5f51-469d-851e-818b95d5bf33";
                                string identityTicket = ""; //identityTicket
                                DateTime identityTicketDate = now.AddYears(5);
                                string fiscalNumber = ""; //fiscalNumber
                                string socialSecurity = ""; //socialSecurity
                                string passportNumber = ""; //passportNumber
                                string erpCode = ""; //erpCode, rhEmployeeNumber
                                string NIB = ""; //nib
                                string address = ""; //address
                                string postalCode = ""; //postalCode
                                string idCity = "34e64f4f-07a3-4723-a660-27a1eef32f0d"; //idCity
                                string nationality = "56a231af-85fe-4511-aca6-8a823a0ee22a"; //nationality
                                string personalHousePhone = ""; //personalHousePhone
                                string personalMobilePhone = ""; //personalMobilePhone
                                string personalEmail = ""; //personalEmail
                                string companyPhone = ""; //companyPhone
                                string companyMobilePhone = ""; //companyMobilePhone
                                string companyEmail = ""; //companyEmail
                                bool enable = true;
                                // The device name defaults to the employee name. The update branch
                                // treats a device name equal to the name as not supplied.
                                string deviceName = name;
                                DateTime datePublicServiceEntry = new DateTime(1900, 1, 1);
                                string professionalSituation = ""; //professionalSituation
                                string numberProfessionalSituation = ""; //numberProfessionalSituation
                                string fingerprintPwd = ""; //card
                                string cityOfWork = "34e64f4f-07a3-4723-a660-27a1eef32f0d";
                                string auxQrCode = ""; //qrCode
                                string username = ""; //login
                                string portalPassword = ""; //password
                                string typeInsurance = ""; //tipodeseguro
                                string insuranceCompany = ""; //seguradora
                                string insurancePolicy = ""; //apolice
                                DateTime insuranceStartDate = new DateTime(1900, 1, 1); //inicioseguro
                                DateTime insuranceEndDate = new DateTime(1900, 1, 1); //fimseguro
                                string usernameAD = ""; 

                                //dateBirth
                                if (row[2].ToString() != "")
                                {
                                    // A date the conversion cannot parse, whether it is text in an
                                    // unexpected format or some other value, is ignored and the
                                    // default stays. Cells that the reader already returns as
                                    // DateTime convert directly.
                                    try
                                    {
                                        dateBirth = Convert.ToDateTime(row[2]);
                                    }
                                    catch { }
                                }

                                // joinDate
                                if (row[3].ToString() != "")
                                {
                                    try
                                    {
                                        joinDate = Convert.ToDateTime(row[3]);
                                    }
                                    catch { }
                                }

                                // Gender
                                if (row[4].ToString() != "")
                                {
                                    // Gender accepts either a number or a Portuguese word or
                                    // abbreviation, compared case-insensitively. A number above 1
                                    // becomes 0, and text that matches neither list leaves the
                                    // default 0.
                                    int g = -1;
                                    if (int.TryParse(row[4].ToString(), out g))
                                    {
                                        gender = g;                                        
                                        if (gender > 1) gender = 0;
                                    }
                                    else
                                    {
                                        // Male forms map to 0 and female forms map to 1.
                                        // Surrounding spaces are not trimmed, so " m" matches
                                        // neither list.
                                        if (row[4].ToString().Equals("masculino", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("m.", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("masc.", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("m", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("masc", StringComparison.OrdinalIgnoreCase))
                                        {
                                            gender = 0;
                                        }
                                        else if(row[4].ToString().Equals("feminino", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("f.", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("fem.", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("f", StringComparison.OrdinalIgnoreCase) ||
                                            row[4].ToString().Equals("fem", StringComparison.OrdinalIgnoreCase))
                                        {
                                            gender = 1;
                                        }
                                    }
                                }


                                // MaritalStatus
                                if (row[5].ToString() != "")
                                {
                                    int msi = -1;
                                    // Numeric marital status values above 5 fall back to 0. Text
                                    // values map to codes 0 to 5 in the order of the branches
                                    // below, and unmatched text leaves 0.
                                    if (int.TryParse(row[5].ToString(), out msi))
                                    {
                                        MaritalStatus = msi;
                                        if (MaritalStatus > 5) MaritalStatus = 0;
                                    }
                                    else
                                    {
                                        if (row[5].ToString().Equals("solteiro", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("solteira", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("solt.", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("solt", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 0;
                                        }
                                        else if (row[5].ToString().Equals("casado", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("casada", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("cas.", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("cas", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 1;
                                        }
                                        else if (row[5].ToString().Equals("divorciado", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("divorciada", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("div.", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("div", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 2;
                                        }
                                        else if (row[5].ToString().Equals("viuvo", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("viúvo", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 3;
                                        }
                                        else if (row[5].ToString().Equals("união de facto", StringComparison.OrdinalIgnoreCase) ||
                                            row[5].ToString().Equals("uniao de facto", StringComparison.OrdinalIgnoreCase) ||
                                            row[5].ToString().Equals("união facto", StringComparison.OrdinalIgnoreCase) ||
                                            row[5].ToString().Equals("uniao facto", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 4;
                                        }
                                        else if (row[5].ToString().Equals("separado", StringComparison.OrdinalIgnoreCase) ||
                                        row[5].ToString().Equals("separada", StringComparison.OrdinalIgnoreCase))
                                        {
                                            MaritalStatus = 5;
                                        }
                                    }
                                }


                                //department
                                if (row[6].ToString() != "")
                                {
                                    Guid idDep;
                                    // A valid GUID is used directly, in Guid.ToString's lowercase
                                    // hyphenated form. Any other text is treated as a department
                                    // name, trimmed, and looked up. The first matching row wins,
                                    // and no match keeps the default department id.
                                    if (Guid.TryParse(row[6].ToString(), out idDep))
                                    {
                                        idDepartment = idDep.ToString();
                                    }
                                    else
                                    {
                                        // When several departments share the same name, the one
                                        // returned first by the lookup is chosen.
                                        var dt = TimeTrackLogic.Logic.DbMethods.GetDepartmentDataTableByName(row[6].ToString().Trim());
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            idDepartment = dt.Rows[0]["idDepartment"].ToString();
                                        }
                                    }
                                }

                                // Column 7 is copied as-is. An empty cell, or "-1", leads the
                                // update branch to keep the stored identity document value.
                                identityTicket = row[7].ToString();

                                if (row[8].ToString() != "")
                                {
                                    try
                                    {
                                        identityTicketDate = Convert.ToDateTime(row[8]);
                                    }
                                    catch { }
                                }

                                // Columns 9 to 15 are plain text copies. An empty value is
                                // replaced by the stored value only in the update branch; on
                                // insert it is saved empty.
                                fiscalNumber = row[9].ToString();
                                socialSecurity = row[10].ToString();
                                passportNumber = row[11].ToString();
                                erpCode = row[12].ToString();
                                NIB = row[13].ToString();
                                address = row[14].ToString();
                                postalCode = row[15].ToString();

                                // idCity
                                if (row[16].ToString() != "")
                                {
                                    Guid idC;
                                    // City works like the department column: a GUID is used
                                    // directly, otherwise the first city matching the name is
                                    // taken. Unlike the department, the name is not trimmed before
                                    // the lookup.
                                    if (Guid.TryParse(row[16].ToString(), out idC))
                                    {
                                        idCity = idC.ToString();
                                    }
                                    else
                                    {
                                        var dt = TimeTrackLogic.Logic.DbMethods.getCitiesByName(row[16].ToString());
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            idCity = dt.Rows[0]["idCity"].ToString();
                                        }
                                    }
                                }

                                if (row[17].ToString() != "")
                                {
                                    Guid idC;
                                    // Nationality follows the same GUID-or-name rule and reads the
                                    // idNationality column of the first match.
                                    if (Guid.TryParse(row[17].ToString(), out idC))
                                    {
                                        nationality = idC.ToString();
                                    }
                                    else
                                    {
                                        var dt = TimeTrackLogic.Logic.DbMethods.getNationalitiesByName(row[17].ToString());
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            nationality = dt.Rows[0]["idNationality"].ToString();
                                        }
                                    }
                                }


                                // Contact columns 18 to 23 are copied as text. In the update
                                // branch an empty value falls back to the stored value.
                                personalHousePhone = row[18].ToString();
                                personalMobilePhone = row[19].ToString();
                                personalEmail = row[20].ToString();
                                companyPhone = row[21].ToString();
                                companyMobilePhone = row[22].ToString();
                                companyEmail = row[23].ToString();
                                
                                // The enable column accepts Portuguese active/inactive words in
                                // either spelling, "1"/"0", or anything bool.TryParse understands,
                                // such as "True" or "false". Unrecognized text keeps the default
                                // true, so a typo never disables an employee.
                                if(row[24].ToString() != "")
                                {
                                    if (row[24].ToString().ToLower() == "ativo" ||
                                        row[24].ToString().ToLower() == "activo" ||
                                        row[24].ToString().ToLower() == "ativa" ||
                                        row[24].ToString().ToLower() == "activa")
                                    {
                                        enable = true;
                                    }
                                    else if(row[24].ToString().ToLower() == "inativo" ||
                                        row[24].ToString().ToLower() == "inactivo" ||
                                        row[24].ToString().ToLower() == "inativa" ||
                                        row[24].ToString().ToLower() == "inactiva")
                                    {
                                        enable = false;
                                    }
                                    else if(row[24].ToString().ToLower() == "1")
                                    {
                                        enable = true;
                                    }
                                    else if(row[24].ToString().ToLower() == "0")
                                    {
                                        enable = false;
                                    }
                                    else
                                    {
                                        // This is reached only after the word and digit forms
                                        // above did not match.
                                        bool aux = false;
                                        if(bool.TryParse(row[24].ToString(), out aux))
                                        {
                                            enable = aux;
                                        }
                                    }
                                }

                                if (row[25].ToString() != "")
                                {
                                    deviceName = row[25].ToString();
                                }

                                if (row[26].ToString() != "")
                                {
                                    try
                                    {
                                        datePublicServiceEntry = Convert.ToDateTime(row[26]);
                                    }
                                    catch { }
                                }

                                if (row[27].ToString() != "")
                                {
                                    professionalSituation = row[27].ToString();
                                }

                                if (row[28].ToString() != "")
                                {
                                    numberProfessionalSituation = row[28].ToString();
                                }

                                // Each column from index 29 on is read only when dtExcel has more
                                // columns than that index. Sheets with fewer columns therefore
                                // leave those fields at their defaults instead of failing. Columns
                                // 0 to 28 have no such check.
                                if (dtExcel.Columns.Count > 29)
                                {
                                    if (row[29].ToString() != "")
                                    {
                                        fingerprintPwd = row[29].ToString();
                                    }
                                }

                                // City of work uses the same GUID-or-city-name resolution as
                                // column 16, with its own default id.
                                if (dtExcel.Columns.Count > 30)
                                {
                                    if (row[30].ToString() != "")
                                    {
                                        Guid idC;
                                        if (Guid.TryParse(row[30].ToString(), out idC))
                                        {
                                            cityOfWork = idC.ToString();
                                        }
                                        else
                                        {
                                            var dt = TimeTrackLogic.Logic.DbMethods.getCitiesByName(row[30].ToString());
                                            if (dt != null && dt.Rows.Count > 0)
                                            {
                                                cityOfWork = dt.Rows[0]["idCity"].ToString();
                                            }
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 31)
                                {
                                    if (row[31] != null)
                                    {
                                        if (row[31].ToString() != "")
                                        {
                                            auxQrCode = row[31].ToString();
                                        }
                                    }
                                }



                                // A login is created or changed below only when this username is
                                // non-empty and it is paired with a password (column 33) or with
                                // an AD username (column 46).
                                if (dtExcel.Columns.Count > 32)
                                {
                                    if (row[32] != null)
                                    {
                                        if (row[32].ToString() != "")
                                        {
                                            username = row[32].ToString();
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 33)
                                {
                                    if (row[33] != null)
                                    {
                                        if (row[33].ToString() != "")
                                        {
                                            portalPassword = row[33].ToString();
                                        }
                                    }
                                }


                                if (dtExcel.Columns.Count > 34)
                                {
                                    if (row[34] != null)
                                    {
                                        if (row[34].ToString() != "")
                                        {
                                            row[34].ToString();
                                        }
                                    }
                                }

                                // The insurance text fields (35 to 37) are saved for both updates
                                // and inserts. An empty cell keeps the empty default, and in the
                                // update branch nothing is taken from the stored row for these
                                // fields.
                                if (dtExcel.Columns.Count > 35)
                                {
                                    if (row[35] != null)
                                    {
                                        if (row[35].ToString() != "")
                                        {
                                            typeInsurance = row[35].ToString();
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 36)
                                {
                                    if (row[36] != null)
                                    {
                                        if (row[36].ToString() != "")
                                        {
                                            insuranceCompany = row[36].ToString();
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 37)
                                {
                                    if (row[37] != null)
                                    {
                                        if (row[37].ToString() != "")
                                        {
                                            insurancePolicy = row[37].ToString();
                                        }
                                    }
                                }

                                // Insurance dates that fail to convert keep their defaults and are
                                // passed on as they are, in both branches.
                                if (dtExcel.Columns.Count > 38)
                                {
                                    if (row[38] != null)
                                    {
                                        if (row[38].ToString() != "")
                                        {
                                            try
                                            {
                                                insuranceStartDate = Convert.ToDateTime(row[38]);
                                            }
                                            catch { }
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 39)
                                {
                                    if (row[39] != null)
                                    {
                                        if (row[39].ToString() != "")
                                        {
                                            try
                                            {
                                                insuranceEndDate = Convert.ToDateTime(row[39]);
                                            }
                                            catch { }
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 40)
                                {
                                    if (row[40] != null)
                                    {
                                        if (row[40].ToString() != "")
                                        {
                                           row[40].ToString();
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 41)
                                {
                                    if (row[41] != null)
                                    {
                                        if (row[41].ToString() != "")
                                        {
                                            try
                                            {
                                                Convert.ToDateTime(row[41]);
                                            }
                                            catch { }
                                        }
                                    }
                                }

                                if (dtExcel.Columns.Count > 42)
                                {
                                    if (row[42] != null)
                                    {
                                        if (row[42].ToString() != "")
                                        {
                                            try
                                            {
                                                Convert.ToDateTime(row[42]);
                                            }
                                            catch { }
                                        }
                                    }
                                }

                                // The exit date keeps its default when the cell is empty or cannot
                                // be parsed. The update branch then keeps the stored exit date
                                // instead.
                                if (dtExcel.Columns.Count > 43)
                                {
                                    if (row[43] != null)
                                    {
                                        if (row[43].ToString() != "")
                                        {
                                            try
                                            {
                                                exitDate = Convert.ToDateTime(row[43]);
                                            }
                                            catch { }
                                        }
                                    }
                                }

                                // -1 means "not supplied". Vacation balances are written only when
                                // vacationsTotal ends up 0 or more. vacationsOlder is used only
                                // when it is 0 or more as well; otherwise the stored value is
                                // kept.
                                double vacationsTotal = -1;
                                double vacationsOlder = -1;
                                if (dtExcel.Columns.Count > 44)
                                {
                                    if (row[44].ToString() != "")
                                    {
                                        try
                                        {
                                            vacationsTotal = SharedUtils.GetDouble(row[44], 0);
                                        }
                                        catch { }
                                    }
                                }

                                if (dtExcel.Columns.Count > 45)
                                {
                                    if (row[45].ToString() != "")
                                    {
                                        try
                                        {
                                            vacationsOlder = SharedUtils.GetDouble(row[45], 0);
                                        }
                                        catch { }
                                    }
                                }

                                // The AD username is used for new logins and for login updates
                                // below. In the update branch, if it is empty, the stored AD name
                                // is kept.
                                if (dtExcel.Columns.Count > 46)
                                {
                                    if (row[46] != null)
                                    {
                                        if (row[46].ToString() != "")
                                        {
                                            usernameAD = row[46].ToString();
                                        }
                                    }
                                }

                                //check if employee exist
                                var dtEmp = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(number, true, true);
                                // An employee with this number already exists, so the row goes to
                                // the update path. Without a match the insert path in the else
                                // branch runs.
                                if (dtEmp != null && dtEmp.Rows.Count > 0)
                                {
                                    //update employee
                                    if (!ASPxCheckBoxUpdateEmployees.Checked)
                                    {
                                        // Existing employees are left untouched unless the update
                                        // check box is ticked.
                                        Log.Debug("Number exists, ignore update");
                                        continue;
                                    }

                                    // An employee who is stored as disabled and is marked inactive
                                    // in the file is skipped. The update runs only if either side
                                    // is enabled.
                                    if (!Convert.ToBoolean(dtEmp.Rows[0]["enable"]) && !enable)
                                    {
                                        Log.Debug("Employee is not enable, ignore update");
                                        continue;
                                    }

                                    // Used for the vacation update at the end of this branch. The
                                    // card, QR code and login steps read the id from dtEmp
                                    // directly.
                                    string idEmployee = dtEmp.Rows[0]["idEmployees"].ToString();

                                    Log.Debug("Number exists, Update employee");
                                    int dependenceNumber = 0;
                                    // Stored values that are missing or cannot be converted leave
                                    // dependenceNumber at 0.
                                    try
                                    {
                                        if (dtEmp.Rows[0]["dependenceNumber"] != null)
                                        {
                                            if (dtEmp.Rows[0]["dependenceNumber"].ToString() != "")
                                            {
                                                dependenceNumber = Convert.ToInt32(dtEmp.Rows[0]["dependenceNumber"]);
                                            }
                                        }
                                    }
                                    catch { }

                                    // Detects a birth date the file did not supply, still equal to
                                    // the default built from the same now, and takes the stored
                                    // birth date if there is one.
                                    if (dateBirth == now.AddYears(-1))
                                    {
                                        if (dtEmp.Rows[0]["dateBirth"].ToString() != "")
                                        {
                                            dateBirth = Convert.ToDateTime(dtEmp.Rows[0]["dateBirth"]);
                                        }
                                    }

                                    // A join date equal to now was not in the file, so the stored
                                    // join date is kept.
                                    if (joinDate == now)
                                    {
                                        if (dtEmp.Rows[0]["joinDate"].ToString() != "")
                                        {
                                            joinDate = Convert.ToDateTime(dtEmp.Rows[0]["joinDate"]);
                                        }
                                    }

                                    // A gender of 0 is treated as not given and replaced with the
                                    // stored gender.
                                    if (gender == 0)
                                    {
                                        gender = Convert.ToInt32(dtEmp.Rows[0]["gender"]);
                                    }

                                    int deficiency = 0;
                                    try
                                    {
                                        if (dtEmp.Rows[0]["deficiency"] != null)
                                        {
                                            if (dtEmp.Rows[0]["deficiency"].ToString() != "")
                                            {
                                                deficiency = Convert.ToInt32(dtEmp.Rows[0]["deficiency"]);
                                            }
                                        }
                                    }
                                    catch { }

                                    // For identity document and fiscal number, both an empty cell
                                    // and "-1" count as not supplied.
                                    if (identityTicket == "-1" || identityTicket == "")
                                    {
                                        identityTicket = dtEmp.Rows[0]["identityTicket"].ToString();
                                    }

                                    if (identityTicketDate == now.AddYears(5))
                                    {
                                        if (dtEmp.Rows[0]["identityTicketDate"].ToString() != "")
                                        {
                                            identityTicketDate = Convert.ToDateTime(dtEmp.Rows[0]["identityTicketDate"]);
                                        }
                                    }

                                    if (fiscalNumber == "-1" || fiscalNumber == "")
                                    {
                                        fiscalNumber = dtEmp.Rows[0]["fiscalNumber"].ToString();
                                    }

                                    if (socialSecurity == "")
                                    {
                                        socialSecurity = dtEmp.Rows[0]["socialSecurity"].ToString();
                                    }

                                    if (passportNumber == "")
                                    {
                                        passportNumber = dtEmp.Rows[0]["passportNumber"].ToString();
                                    }

                                    if (erpCode == "")
                                    {
                                        erpCode = dtEmp.Rows[0]["rhEmployeeNumber"].ToString(); 
                                    }

                                    if (NIB == "")
                                    {
                                        NIB = dtEmp.Rows[0]["nib"].ToString();
                                    }

                                    if (address == "")
                                    {
                                        address = dtEmp.Rows[0]["address"].ToString();
                                    }

                                    if (postalCode == "")
                                    {
                                        postalCode = dtEmp.Rows[0]["postalCode"].ToString();
                                    }

                                    // The city and nationality defaults are compared by their
                                    // exact string. A value resolved from the file, even an id
                                    // that equals the default, is therefore treated as not
                                    // supplied.
                                    if (idCity == "34e64f4f-07a3-4723-a660-27a1eef32f0d")
                                    {
                                        idCity = dtEmp.Rows[0]["idCity"].ToString();
                                    }

                                    if (nationality == "56a231af-85fe-4511-aca6-8a823a0ee22a")
                                    {
                                        nationality = dtEmp.Rows[0]["nationality"].ToString();
                                    }

                                    if (personalHousePhone == "")
                                    {
                                        personalHousePhone = dtEmp.Rows[0]["personalHousePhone"].ToString();
                                    }

                                    if (personalMobilePhone == "")
                                    {
                                        personalMobilePhone = dtEmp.Rows[0]["personalMobilePhone"].ToString();
                                    }

                                    if (personalEmail == "")
                                    {
                                        personalEmail = dtEmp.Rows[0]["personalEmail"].ToString();
                                    }

                                    if (companyPhone == "")
                                    {
                                        companyPhone = dtEmp.Rows[0]["companyPhone"].ToString();
                                    }

                                    if (companyMobilePhone == "")
                                    {
                                        companyMobilePhone = dtEmp.Rows[0]["companyMobilePhone"].ToString();
                                    }

                                    if (companyEmail == "")
                                    {
                                        companyEmail = dtEmp.Rows[0]["companyEmail"].ToString();
                                    }

                                    // The device name defaults to the name, so an unchanged
                                    // default, or an explicit device name equal to the name, takes
                                    // the stored device name.
                                    if(deviceName == "" || deviceName == name)
                                    {
                                        deviceName = dtEmp.Rows[0]["deviceName"].ToString();
                                    }

                                    string idProfile = dtEmp.Rows[0]["idProfile"].ToString();

                                    string nib2 = dtEmp.Rows[0]["nib2"].ToString();
                                    string nib3 = dtEmp.Rows[0]["nib3"].ToString();

                                    // Marital status is taken from the stored row only when column
                                    // 5 was empty. A non-empty but unrecognized value keeps the
                                    // code 0 it was given above.
                                    if (row[5].ToString() == "")
                                    {
                                        try
                                        {
                                            MaritalStatus = Convert.ToInt32(dtEmp.Rows[0]["maritalStatus"]);
                                        }
                                        catch { }
                                    }

                                   

                                    string nib4 = dtEmp.Rows[0]["nib4"].ToString();                                    

                                    // Starts from the global parameter and takes the stored
                                    // per-employee flag when present. If conversion fails, the
                                    // catch goes back to the global value.
                                    bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    try
                                    {
                                        if (dtEmp.Rows[0]["ignoreHolidays"] != null)
                                        {
                                            if (dtEmp.Rows[0]["ignoreHolidays"].ToString() != "")
                                            {
                                                ignoreHolidays = Convert.ToBoolean(dtEmp.Rows[0]["ignoreHolidays"]);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    }

                                    // The city of work falls back to the stored workCity only
                                    // while it still equals its default id.
                                    if (cityOfWork == "34e64f4f-07a3-4723-a660-27a1eef32f0d")
                                    {
                                        cityOfWork = dtEmp.Rows[0]["workCity"].ToString();
                                    }

                                    if (datePublicServiceEntry == new DateTime(1900, 1, 1))
                                    {
                                        if (dtEmp.Rows[0]["publicFunctionJoinDate"].ToString() != "")
                                        {
                                            datePublicServiceEntry = Convert.ToDateTime(dtEmp.Rows[0]["publicFunctionJoinDate"]);
                                        }
                                    }

                                    if (professionalSituation == "")
                                    {
                                        professionalSituation = dtEmp.Rows[0]["professionalSituation"].ToString();
                                    }

                                    if (numberProfessionalSituation == "")
                                    {
                                        numberProfessionalSituation = dtEmp.Rows[0]["numberProfessionalSituation"].ToString();
                                    }

                                    // Same pattern as ignoreHolidays: the global default, then the
                                    // stored flag, then the global default again if conversion
                                    // fails.
                                    bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    try
                                    {
                                        if (dtEmp.Rows[0]["ignoreExtraHours"] != null)
                                        {
                                            if (dtEmp.Rows[0]["ignoreExtraHours"].ToString() != "")
                                            {
                                                ignoreExtraHours = Convert.ToBoolean(dtEmp.Rows[0]["ignoreExtraHours"]);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    }


                                    // The default exit date means none was supplied, so the stored
                                    // exit date is kept when the column has one.
                                    if (exitDate == new DateTime(2100, 12, 31))
                                    {
                                        if (dtEmp.Rows[0]["exitDate"].ToString() != "")
                                        {
                                            exitDate = Convert.ToDateTime(dtEmp.Rows[0]["exitDate"]);
                                        }
                                    }


                                    // Writes the merged employee. Values parsed from the file,
                                    // after the fallbacks above, are combined with stored values
                                    // passed through from dtEmp for every field the sheet does not
                                    // carry, such as photo, emergency contacts, profile and HR
                                    // area fields. The existing idEmployees is passed, so the call
                                    // updates this employee instead of inserting one. Each Convert
                                    // on a stored column throws if that column is null, and the
                                    // exception ends the whole import through the outer catch.
                                    TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(number, name, gender, deficiency, dateBirth,
                                            idDepartment, fiscalNumber, identityTicket, identityTicketDate, dtEmp.Rows[0]["identityTicketCity"].ToString(),
                                            passportNumber, dtEmp.Rows[0]["passportCountry"].ToString(), joinDate, nationality, address, postalCode,
                                            companyMobilePhone, idCity, dtEmp.Rows[0]["country"].ToString(), personalHousePhone, personalMobilePhone, personalEmail,
                                            companyPhone, companyEmail, dtEmp.Rows[0]["password"].ToString(), dtEmp.Rows[0]["photo"].ToString(), dtEmp.Rows[0]["emergencyName1"].ToString(),
                                            dtEmp.Rows[0]["emergencyPhone1"].ToString(), dtEmp.Rows[0]["emergencyName2"].ToString(), dtEmp.Rows[0]["emergencyPhone2"].ToString(),
                                            dtEmp.Rows[0]["bloodType"].ToString(), enable, dtEmp.Rows[0]["notes"].ToString(), dtEmp.Rows[0]["idEmployees"].ToString(),
                                            false, idProfile, socialSecurity, dtEmp.Rows[0]["idAcademicDegree"].ToString(), dtEmp.Rows[0]["workType"].ToString(), deviceName,
                                            Convert.ToInt32(dtEmp.Rows[0]["devicePrivilege"]), dtEmp.Rows[0]["minWeekHours"].ToString(), erpCode, dtEmp.Rows[0]["activeDirName"].ToString(), Convert.ToInt32(dtEmp.Rows[0]["hoursPackage"]),
                                            MaritalStatus, dtEmp.Rows[0]["vigilantNumber"].ToString(),
                                            NIB, Convert.ToInt32(dtEmp.Rows[0]["typeID1"]), Convert.ToInt32(dtEmp.Rows[0]["typeID2"]),
                                            dependenceNumber, dtEmp.Rows[0]["initials"].ToString(), Convert.ToInt32(dtEmp.Rows[0]["removeLunchHour"]),
                                            dtEmp.Rows[0]["price"].ToString(), Convert.ToInt32(dtEmp.Rows[0]["removeLunchHourWithoutMoviments"]),
                                            nib2, nib3, nib4, cityOfWork, ignoreHolidays,
                                            datePublicServiceEntry, professionalSituation, numberProfessionalSituation, ignoreExtraHours,
                                            false, 0, 0, 0, false, false, "", true,
                                            true, dtEmp.Rows[0]["companyNumber"].ToString(), "623e6c22-5f51-469d-851e-818b95d5bf32", dtEmp.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(),
                                            dtEmp.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(), typeInsurance, insuranceCompany, insurancePolicy,
                                            insuranceStartDate, insuranceEndDate,
                                            exitDate, Convert.ToDateTime(dtEmp.Rows[0]["a1"]), Convert.ToBoolean(dtEmp.Rows[0]["differentTypeExtraHours"]), Convert.ToBoolean(dtEmp.Rows[0]["dislocated"]),
                                            dtEmp.Rows[0]["measure"].ToString(), dtEmp.Rows[0]["measureDescription"].ToString(), dtEmp.Rows[0]["humanResourcesArea"].ToString(), 
                                            dtEmp.Rows[0]["humanResourcesAreaDescription"].ToString(), dtEmp.Rows[0]["humanResourcesSubarea"].ToString(),
                                            dtEmp.Rows[0]["humanResourcesSubareaDescription"].ToString(), dtEmp.Rows[0]["employeeGroup"].ToString(), dtEmp.Rows[0]["employeeGroupDescription"].ToString(),
                                            dtEmp.Rows[0]["employeeSubgroup"].ToString(), dtEmp.Rows[0]["employeeSubgroupDescription"].ToString(), dtEmp.Rows[0]["processingArea"].ToString(),
                                            dtEmp.Rows[0]["processingAreaDescription"].ToString(), dtEmp.Rows[0]["position"].ToString(), dtEmp.Rows[0]["positionDescription"].ToString(),
                                            dtEmp.Rows[0]["profession"].ToString(), dtEmp.Rows[0]["professionDescription"].ToString(), Convert.ToBoolean(dtEmp.Rows[0]["isPensioner"]),
                                            Convert.ToBoolean(dtEmp.Rows[0]["isDeceased"]), true, "", true, true, "");
                                
                                    // A card value from column 29 replaces the first card the
                                    // employee already has, or adds a new card if there is none.
                                    // Failures are only logged, so a bad card never stops the row.
                                    if(fingerprintPwd != "")
                                    {
                                        try
                                        {
                                            // Only the first returned card row is updated. Any
                                            // further cards the employee has are left as they are.
                                            var dtCards = TimeTrackLogic.Logic.DbMethods.GetEmployeeRfidCards(dtEmp.Rows[0]["idEmployees"].ToString(), false);
                                            if(dtCards != null && dtCards.Rows.Count > 0)
                                            {
                                                //update
                                                if (TimeTrackLogic.Logic.DbMethods.UpdateRfidCard(dtCards.Rows[0]["idRfidCards"].ToString(), fingerprintPwd, true, "0") == -1)
                                                {
                                                    Log.Error("Error updating card to employee");
                                                }
                                            }
                                            else
                                            {
                                                //add
                                                if (TimeTrackLogic.Logic.DbMethods.addRfidCards(dtEmp.Rows[0]["idEmployees"].ToString(), fingerprintPwd, true, "") == -1)
                                                {
                                                    Log.Error("Error adding card to employee");
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Error("Error processing card number", ex);
                                        }
                                    }

                                    // Builds a QR image from the text with error-correction level
                                    // Q and 8 pixels per module, converts it to bytes and stores
                                    // it together with the text for this employee.
                                    if (auxQrCode != "")
                                    {
                                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(auxQrCode, QRCodeGenerator.ECCLevel.Q);
                                        QRCode qrCode = new QRCode(qrCodeData);
                                        TimeTrackLogic.Logic.DbMethods.AddEmployeesQRCode(auxQrCode, time.track.logic.Utils.Bitmap2Bytes(qrCode.GetGraphic(8)), dtEmp.Rows[0]["idEmployees"].ToString());
                                    }
                                        
                                
                                    // With both login and password present, a portal user is
                                    // created if the employee has none. If the employee already
                                    // has one, only its username and AD name are changed; the
                                    // password from the file is not applied to an existing user.
                                    if(portalPassword != "" && username != "")
                                    {
                                        // On cloud installs, once the running login count reaches
                                        // NumberLoginsCloud, any further logins are skipped and a
                                        // single warning is shown. The employee data itself is
                                        // still saved.
                                        if (TimeTrackLogic.IsCloud() && addedEmployeesNumber >= TimeTrackLogic.fLicence.NumberLoginsCloud)
                                        {
                                            if (!messageShowed)
                                            {
                                                Log.Debug(string.Format("Current logins in all database: {0}. Licence limit: {1}", addedEmployeesNumber, TimeTrackLogic.fLicence.NumberLoginsCloud));
                                                ShowAlertBox("Já atingiu o número máximo de logins permitidos!", "Warning");
                                                messageShowed = true;
                                            }
                                        }
                                        else
                                        {
                                            //verificar se o utilizador ja tem login
                                            var dtUserData = TimeTrackLogic.Logic.DbMethods.GetUserDataByIdEmployee(dtEmp.Rows[0]["idEmployees"].ToString());
                                            // A new user gets fixed role and function ids and
                                            // raises the running login count by one, so later rows
                                            // see the new total.
                                            if (dtUserData != null && dtUserData.Rows.Count == 0)
                                            {
                                                string id = TimeTrackLogic.Logic.DbMethods.addUsers(name, personalEmail, username, portalPassword, true, personalHousePhone,
                                                    dtEmp.Rows[0]["idEmployees"].ToString(), usernameAD, false, true, false, false, true, true, true, true, false, false, false);
                                                TimeTrackLogic.Logic.DbMethods.addUserRoles(id, "b6c925d1-3dba-4679-9679-a6ab90d85930");
                                                TimeTrackLogic.Logic.DbMethods.AddUserFunctions(id, "b747f53c-2d7c-48df-be4f-5648aa5807dd");
                                                addedEmployeesNumber++;
                                            }
                                            else
                                            {
                                                // Keeps the stored AD username when the file left
                                                // column 46 empty, so updating the login does not
                                                // clear it.
                                                if (string.IsNullOrEmpty(usernameAD))
                                                    usernameAD = dtUserData.Rows[0]["usernameAD"].ToString();
                                                TimeTrackLogic.Logic.DbMethods.UpdateUserLogin(dtUserData.Rows[0]["idUsers"].ToString(), username, usernameAD);
                                            }
                                        }
                                    }
                                    else if(username != "" && usernameAD != "")
                                    {
                                        //verificar se o utilizador ja tem login
                                        var dtUserData = TimeTrackLogic.Logic.DbMethods.GetUserDataByIdEmployee(dtEmp.Rows[0]["idEmployees"].ToString());
                                        // Without a password, a login and an AD name together only
                                        // update an existing user. No new user is created in this
                                        // case.
                                        if (dtUserData != null && dtUserData.Rows.Count > 0)
                                        {                                           
                                            TimeTrackLogic.Logic.DbMethods.UpdateUserLogin(dtUserData.Rows[0]["idUsers"].ToString(), username, usernameAD);
                                        }
                                    }


                                    //vacations
                                    if (vacationsTotal >= 0)
                                    {
                                        // The vacation summary is per employee and per current
                                        // calendar year. If it does not exist yet it is calculated
                                        // first and fetched again, so the update below has a row
                                        // to change.
                                        var vrDt = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, DateTime.Now.Year);
                                        if (vrDt == null || vrDt.Rows.Count == 0)
                                        {
                                            //calc vacations resume
                                            TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmployee, DateTime.Now.Year);
                                            vrDt = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, DateTime.Now.Year);
                                        }


                                        if(vrDt != null && vrDt.Rows.Count > 0)
                                        {
                                            

                                            // Replaces the year's total with the file value and
                                            // keeps the used days. The previous-year balance is
                                            // taken from the file when given, otherwise from the
                                            // stored value. For example, a file total of 22 with
                                            // column 45 empty keeps the stored older balance, such
                                            // as 3, and the stored used days.
                                            TimeTrackLogic.Logic.DbMethods.UpdateVacationsResume(vrDt.Rows[0]["idVacationsResume"].ToString(), idEmployee, DateTime.Now.Year,
                                                                vacationsTotal, SharedUtils.GetDouble(vrDt.Rows[0]["used"], 0), vacationsOlder >= 0 ? vacationsOlder :
                                                                SharedUtils.GetDouble(vrDt.Rows[0]["older"], 0), vrDt.Rows[0]["code"].ToString(), vrDt.Rows[0]["notes"].ToString());
                                        }
                                    }

                                }
                                else
                                {
                                    // New numbers are inserted only when the add check box is
                                    // ticked. The licence checks above ran under the same
                                    // condition.
                                    if (!ASPxCheckBoxAddEmployee.Checked)
                                    {
                                        Log.Debug("Number does no exists, ignore insert");
                                        continue;
                                    }

                                    //insert
                                    if (deviceName.Length > 10)
                                    {
                                        // The device name is cut to its first 10 characters for
                                        // new employees. For example, a 14-character name keeps
                                        // only its first 10 characters. The update path does not
                                        // truncate.
                                        deviceName = deviceName.Substring(0, 10);
                                    }

                                    Log.Debug("Number does not exists, insert employee");

                                    // Inserts with "-1" in the id position and fills every field
                                    // the sheet does not carry with empty strings, zeros, false,
                                    // fixed ids or the global ignore flags. The returned string is
                                    // the new employee id or one of the values rejected below.
                                    string idEmp = TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(
                                        number,
                                        name,
                                        gender,
                                        0,
                                        dateBirth,
                                        idDepartment,
                                        fiscalNumber,
                                        identityTicket,
                                        identityTicketDate,
                                        "34e64f4f-07a3-4723-a660-27a1eef32f0d",
                                        passportNumber,
                                        "45eebe60-f844-40e1-92d5-c1cc1527b450",
                                        joinDate,
                                        nationality,
                                        address,
                                        postalCode,
                                        companyMobilePhone,
                                        idCity,
                                        "45eebe60-f844-40e1-92d5-c1cc1527b450",
                                        personalHousePhone,
                                        personalMobilePhone,
                                        personalEmail,
                                        companyPhone,
                                        companyEmail,
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        enable,
                                        "",
                                        "-1",
                                        true,
                                        "88ef540a-3a00-4187-9cd8-89bd5877e692",
                                        socialSecurity,
                                        "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c",
                                        "",
                                        deviceName,                                        
                                        0,
                                        "",
                                        erpCode,
                                        "",
                                        0,
                                        MaritalStatus,
                                        "",
                                        NIB,
                                        0,
                                        0,
                                        0,
                                        "",
                                        0,
                                        "0",
                                        0,
                                        "",
                                        "",
                                        "",
                                        "34e64f4f-07a3-4723-a660-27a1eef32f0d",
                                        TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays,
                                        datePublicServiceEntry,
                                        professionalSituation,
                                        numberProfessionalSituation,
                                        TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                        false,0,0,0, false, false, "", true,
                                        true, "", "623e6c22-5f51-469d-851e-818b95d5bf32", "", "",
                                        typeInsurance, insuranceCompany, insurancePolicy, insuranceStartDate, insuranceEndDate, 
                                        exitDate, new DateTime(2100, 12, 31),false, false, "", "","","", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true,"", true, true, "");

                                    // Any of "-1", "0", "", "-2", "-3" or "-4" is treated as no
                                    // employee created. In that case the card, QR code, login and
                                    // vacation steps are skipped for this row.
                                    if (idEmp != "-1" && idEmp != "0" && idEmp != "" && idEmp != "-2" && idEmp != "-3" && idEmp != "-4")
                                    {
                                        
                                        if (fingerprintPwd != "")
                                        {
                                            try
                                            {                                                
                                                // A new employee has no cards yet, so the card is
                                                // always added. A result of -1 is logged.
                                                if (TimeTrackLogic.Logic.DbMethods.addRfidCards(idEmp, fingerprintPwd, true, "") == -1)
                                                {
                                                    Log.Error("Error adding card to employee");
                                                }

                                            }
                                            catch(Exception ex)
                                            {
                                                Log.Error("Error processing card number", ex);
                                            }
                                        }

                                        if (auxQrCode != "")
                                        {
                                            QRCodeGenerator qrGenerator = new QRCodeGenerator();
                                            QRCodeData qrCodeData = qrGenerator.CreateQrCode(auxQrCode, QRCodeGenerator.ECCLevel.Q);
                                            QRCode qrCode = new QRCode(qrCodeData);
                                            TimeTrackLogic.Logic.DbMethods.AddEmployeesQRCode(auxQrCode, time.track.logic.Utils.Bitmap2Bytes(qrCode.GetGraphic(8)), idEmp);
                                        }

                                        

                                        // Same login rule and cloud limit as the update path,
                                        // except that no existing user is looked up, because the
                                        // employee was just created.
                                        if (portalPassword != "" && username != "")
                                        {
                                            if (TimeTrackLogic.IsCloud() && addedEmployeesNumber >= TimeTrackLogic.fLicence.NumberLoginsCloud)
                                            {
                                                if (!messageShowed)
                                                {
                                                    Log.Debug(string.Format("Current logins in all database: {0}. Licence limit: {1}", addedEmployeesNumber, TimeTrackLogic.fLicence.NumberLoginsCloud));
                                                    ShowAlertBox("Já atingiu o número máximo de logins permitidos!", "Warning");
                                                    messageShowed = true;
                                                }
                                            }
                                            else
                                            {
                                                string id = TimeTrackLogic.Logic.DbMethods.addUsers(name, personalEmail, username, portalPassword,
                                                    true, personalHousePhone, idEmp, usernameAD, false, true, false, false, true, true, true, true, false, false, false);
                                                TimeTrackLogic.Logic.DbMethods.addUserRoles(id, "b6c925d1-3dba-4679-9679-a6ab90d85930");
                                                TimeTrackLogic.Logic.DbMethods.AddUserFunctions(id, "b747f53c-2d7c-48df-be4f-5648aa5807dd");
                                                addedEmployeesNumber++;
                                            }
                                        }

                                        // The vacation summary for the current year is always
                                        // calculated for a new employee, whether or not the file
                                        // gives vacation values. This is what lets the fetch below
                                        // find a row.
                                        TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmp, DateTime.Now.Year);

                                        //vacations
                                        if (vacationsTotal >= 0)
                                        {
                                            // Applies the file's vacation values over the summary
                                            // just calculated. Used days and, when column 45 is
                                            // empty, the older balance come from that summary.
                                            var vrDt = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(idEmp, DateTime.Now.Year);
                                            if (vrDt != null && vrDt.Rows.Count > 0)
                                            {

                                                TimeTrackLogic.Logic.DbMethods.UpdateVacationsResume(vrDt.Rows[0]["idVacationsResume"].ToString(), idEmp, DateTime.Now.Year,
                                                                    vacationsTotal, SharedUtils.GetDouble(vrDt.Rows[0]["used"], 0), vacationsOlder >= 0 ? vacationsOlder :
                                                                    SharedUtils.GetDouble(vrDt.Rows[0]["older"], 0), vrDt.Rows[0]["code"].ToString(), vrDt.Rows[0]["notes"].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                    // Runs once after all selected rows are processed, not once per row.
                    RefreshEmployeesDepartmentsData(true, false);


                    //Social Audit and log
                    string audit_pt = string.Format(Rm_GetString("ImportEmployeesIntegration", "PT"), "Microsoft Excel");
                    // Builds the same audit text in four languages from the
                    // ImportEmployeesIntegration resource, with the integration name inserted as
                    // its argument.
                    string audit_en = string.Format(Rm_GetString("ImportEmployeesIntegration", "EN"), "Microsoft Excel");
                    string audit_fr = string.Format(Rm_GetString("ImportEmployeesIntegration", "FR"), "Microsoft Excel");
                    string audit_es = string.Format(Rm_GetString("ImportEmployeesIntegration", "ES"), "Microsoft Excel");

                    // Records the import under the current portal user with a fixed audit type id.
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", audit_pt, audit_en, audit_fr, audit_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    //Informar processamento concluído
                    ShowAlertBox(Resx.ProcessImportCompleted, "Success");
                    

                }
            }
            catch (Exception ex)
            {
                // Reached by any exception not caught per field, for example a sheet with fewer
                // than 29 columns, where row[n] throws. Rows handled before it stay as written.
                Log.Error("Error import users from excel", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        /// <summary>
        /// Builds an empty table whose 47 columns, with localized or fixed headers, are in exactly
        /// the order the import reads by index, and offers it as a download. Reordering or
        /// inserting a column here moves every index the import uses.
        /// </summary>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtAux = new DataTable();

                // Column types only shape the downloaded file. The import reads every cell by
                // position and converts it itself, whatever type the cell has.
                dtAux.Columns.Add(Resx.Number, typeof(int));
                dtAux.Columns.Add(Resx.Name, typeof(string));
                dtAux.Columns.Add(Resx.DateBirth, typeof(DateTime));
                dtAux.Columns.Add(Resx.AdmissionDate, typeof(DateTime));
                dtAux.Columns.Add(Resx.Gender, typeof(int));
                dtAux.Columns.Add(Resx.MaritalStatus, typeof(int));
                dtAux.Columns.Add(Resx.Department, typeof(string));
                dtAux.Columns.Add(Resx.IdentityCard, typeof(string));
                dtAux.Columns.Add(Resx.ExpirationDate, typeof(string));
                dtAux.Columns.Add(Resx.FiscalNumber, typeof(string));
                dtAux.Columns.Add(Resx.SocialSecurity, typeof(string));
                dtAux.Columns.Add(Resx.Passport, typeof(string));
                dtAux.Columns.Add(Resx.ErpCode, typeof(string));
                dtAux.Columns.Add(Resx.NIB, typeof(string));
                dtAux.Columns.Add(Resx.Address, typeof(string));
                dtAux.Columns.Add(Resx.PostalCode, typeof(string));
                dtAux.Columns.Add(Resx.City, typeof(string));
                dtAux.Columns.Add(Resx.Nationality, typeof(string));
                dtAux.Columns.Add(Resx.Phone, typeof(string));
                dtAux.Columns.Add(Resx.MobilePhone, typeof(string));
                dtAux.Columns.Add(Resx.Email, typeof(string));
                dtAux.Columns.Add(Resx.CompanyPhone, typeof(string));
                dtAux.Columns.Add(Resx.CompanyMobilePhone, typeof(string));
                dtAux.Columns.Add(Resx.CompanyEmail, typeof(string));
                dtAux.Columns.Add(Resx.Enable, typeof(int));
                dtAux.Columns.Add(Resx.DeviceName, typeof(string));
                dtAux.Columns.Add(Resx.DatePublicServiceEntry, typeof(string));
                dtAux.Columns.Add(Resx.ProfessionalSituation, typeof(string));
                dtAux.Columns.Add(Resx.NumberProfessionalSituation, typeof(string));
                dtAux.Columns.Add(Resx.Card, typeof(string));
                dtAux.Columns.Add(Resx.CityOfWork, typeof(string));
                dtAux.Columns.Add("QRCode", typeof(string));
                dtAux.Columns.Add("Login", typeof(string));
                dtAux.Columns.Add("Password", typeof(string));
                dtAux.Columns.Add(Resx.CompanyName, typeof(string));
                dtAux.Columns.Add(Resx.TypeOfInsurance, typeof(string));
                dtAux.Columns.Add(Resx.InsuranceCompany, typeof(string));
                dtAux.Columns.Add(Resx.PolicyNo, typeof(string));
                dtAux.Columns.Add(Resx.InsuranceStartDate, typeof(string));
                dtAux.Columns.Add(Resx.InsuranceEndDate, typeof(string));
                //atestado médico
                dtAux.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                //dataatestado
                dtAux.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                //validadeatestado
                dtAux.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                dtAux.Columns.Add(Resx.ExitDate, typeof(string));
                dtAux.Columns.Add("Dias de férias", typeof(double));
                dtAux.Columns.Add("Férias do ano anterior", typeof(double));
                dtAux.Columns.Add("LoginAD", typeof(string));

                // Errors while building or sending the file are logged with an empty message and
                // the user sees no alert.
                DownloadExcelFile(Resx.ExcelFile, dtAux);
            }
            catch (Exception ex)
            {
                Log.Error("", ex);
            }
            
        }

        /// <summary>
        /// Exports the employees returned for the current user in the template's column order, so
        /// the file can be edited and imported again. If no employees come back, nothing is
        /// downloaded and only a debug line is logged.
        /// </summary>
        protected void ASPxButtonExportCurrentExcel_Click(object sender, EventArgs e)
        {           
            try
            {
                // The second argument and the user id decide which employees come back. Every row
                // is expected to hold the columns read below.
                DataTable dtAllEmployees = TimeTrackLogic.Logic.DbMethods.GetAllEmployeesToExport(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true); // idEmployees
                
                if(dtAllEmployees != null && dtAllEmployees.Rows.Count > 0)
                {
                    DataTable dtAux = new DataTable();

                    dtAux.Columns.Add(Resx.Number, typeof(int)); // // number
                    dtAux.Columns.Add(Resx.Name, typeof(string)); // name
                    dtAux.Columns.Add(Resx.DateBirth, typeof(DateTime)); // dateBirth
                    dtAux.Columns.Add(Resx.AdmissionDate, typeof(DateTime)); // joinDate
                    dtAux.Columns.Add(Resx.Gender, typeof(int)); // gender
                    dtAux.Columns.Add(Resx.MaritalStatus, typeof(int)); // maritalStatus
                    dtAux.Columns.Add(Resx.Department, typeof(string)); //department
                    dtAux.Columns.Add(Resx.IdentityCard, typeof(string)); // identityTicket
                    dtAux.Columns.Add(Resx.ExpirationDate, typeof(string)); // identityTicketDate
                    dtAux.Columns.Add(Resx.FiscalNumber, typeof(string)); // fiscalNumber
                    dtAux.Columns.Add(Resx.SocialSecurity, typeof(string)); // socialSecurity
                    dtAux.Columns.Add(Resx.Passport, typeof(string)); // passportNumber
                    dtAux.Columns.Add(Resx.ErpCode, typeof(string)); // erpCode, rhEmployeeNumber
                    dtAux.Columns.Add(Resx.NIB, typeof(string)); //nib
                    dtAux.Columns.Add(Resx.Address, typeof(string)); //address
                    dtAux.Columns.Add(Resx.PostalCode, typeof(string)); //postalCode
                    dtAux.Columns.Add(Resx.City, typeof(string)); //idCity
                    dtAux.Columns.Add(Resx.Nationality, typeof(string)); //nationality
                    dtAux.Columns.Add(Resx.Phone, typeof(string)); // personalHousePhone
                    dtAux.Columns.Add(Resx.MobilePhone, typeof(string)); // personalMobilePhone
                    dtAux.Columns.Add(Resx.Email, typeof(string)); //personalEmail
                    dtAux.Columns.Add(Resx.CompanyPhone, typeof(string)); // companyPhone
                    dtAux.Columns.Add(Resx.CompanyMobilePhone, typeof(string)); // companyMobilePhone
                    dtAux.Columns.Add(Resx.CompanyEmail, typeof(string)); // companyEmail
                    dtAux.Columns.Add(Resx.Enable, typeof(int)); // enable
                    dtAux.Columns.Add(Resx.DeviceName, typeof(string)); // deviceName
                    dtAux.Columns.Add(Resx.DatePublicServiceEntry, typeof(string)); // publicFunctionJoinDate
                    dtAux.Columns.Add(Resx.ProfessionalSituation, typeof(string)); // professionalSituation
                    dtAux.Columns.Add(Resx.NumberProfessionalSituation, typeof(string)); //numberProfessionalSituation
                    dtAux.Columns.Add(Resx.Card, typeof(string)); // fingerprintPwd
                    dtAux.Columns.Add(Resx.CityOfWork, typeof(string)); //cityOfWork
                    dtAux.Columns.Add("QRCode", typeof(string)); // auxQrCode
                    dtAux.Columns.Add("Login", typeof(string)); // username
                    dtAux.Columns.Add("Password", typeof(string)); // portalPassword                                                                   
                    dtAux.Columns.Add(Resx.CompanyName, typeof(string)); // companyName                    
                    dtAux.Columns.Add(Resx.TypeOfInsurance, typeof(string)); // typeInsurance
                    dtAux.Columns.Add(Resx.InsuranceCompany, typeof(string)); // insuranceCompany
                    dtAux.Columns.Add(Resx.PolicyNo, typeof(string)); // insurancePolicy
                    dtAux.Columns.Add(Resx.InsuranceStartDate, typeof(string)); // insuranceStartDate
                    dtAux.Columns.Add(Resx.InsuranceEndDate, typeof(string)); // insuranceEndDate                    
                    //atestado médico
                    dtAux.Columns.Add("Ficha/Exame de aptidão", typeof(string)); // aptitudeExam
                    //dataatestado
                    dtAux.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string)); // exameDate
                    //validadeatestado
                    dtAux.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string)); // expirationDate
                    dtAux.Columns.Add(Resx.ExitDate, typeof(string)); // exitDate   
                    dtAux.Columns.Add("Dias de férias", typeof(double)); //vacationsTotal
                    dtAux.Columns.Add("Férias do ano anterior", typeof(double)); // vacationsOlder
                    dtAux.Columns.Add("LoginAD", typeof(string)); //userAD

                    // Each employee becomes one row. Dates are written as yyyy-MM-dd, and the
                    // stored default values are written as blank cells, which the import then
                    // reads as not supplied.
                    for (int i = 0; i < dtAllEmployees.Rows.Count; i++)
                    {
                        string identityTicketDate = "";
                        // Throws if identityTicketDate is null, which ends the export through the
                        // catch. Dates in year 2000 or earlier are written blank.
                        DateTime aux = Convert.ToDateTime(dtAllEmployees.Rows[i]["identityTicketDate"]);
                        if(aux.Year > 2000)
                        {
                            identityTicketDate = aux.ToString("yyyy-MM-dd");
                        }

                        string card = dtAllEmployees.Rows[i]["card"].ToString();
                        // A stored card or QR value of "0" is written as an empty cell, so
                        // importing the file again does not register "0" as a card or a QR code.
                        if (card == "0") card = "";

                        string qrCode = dtAllEmployees.Rows[i]["qrcode"].ToString();
                        if (qrCode == "0") qrCode = "";

                        // The public service entry date is written only when it parses and its
                        // year is after 1900. Empty, unparseable or earlier values become blank
                        // cells.
                        string datePublicServiceEntry = dtAllEmployees.Rows[i]["publicFunctionJoinDate"].ToString();
                        if (datePublicServiceEntry != "")
                        {
                            if (DateTime.TryParse(datePublicServiceEntry, out aux))
                            {
                                if(aux.Year > 1900)
                                {
                                    datePublicServiceEntry = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    datePublicServiceEntry = "";
                                }
                            }
                            else
                            {
                                datePublicServiceEntry = "";
                            }
                        }
                        else
                        {
                            datePublicServiceEntry = "";
                        }



                        string insuranceStartDate = dtAllEmployees.Rows[i]["insuranceStartDate"].ToString();                        
                        if (insuranceStartDate != "")
                        {
                            if (DateTime.TryParse(insuranceStartDate, out aux))
                            {
                                // The first of January 2000 is treated as no date and written
                                // blank. Any other parsed date is written as yyyy-MM-dd. The exam
                                // and expiry dates below use the same rule.
                                if ((aux.Day != 1 || aux.Month != 1 || aux.Year != 2000))
                                {
                                    insuranceStartDate = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    insuranceStartDate = "";
                                }
                            }
                            else
                            {
                                insuranceStartDate = "";
                            }
                        }
                        else
                        {
                            insuranceStartDate = "";
                        }


                        
                        string insuranceEndDate = dtAllEmployees.Rows[i]["insuranceEndDate"].ToString();                        
                        if (insuranceEndDate != "")
                        {
                            if (DateTime.TryParse(insuranceEndDate, out aux))
                            {
                                if ((aux.Day != 1 || aux.Month != 1 || aux.Year != 2000))
                                {
                                    insuranceEndDate = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    insuranceEndDate = "";
                                }
                            }
                            else
                            {
                                insuranceEndDate = "";
                            }
                        }
                        else
                        {
                            insuranceEndDate = "";
                        }

                                               

                        
                        string exameDate = dtAllEmployees.Rows[i]["exameDate"].ToString();                        
                        if (exameDate != "")
                        {
                            if (DateTime.TryParse(exameDate, out aux))
                            {
                                if ((aux.Day != 1 || aux.Month != 1 || aux.Year != 2000))
                                {
                                    exameDate = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    exameDate = "";
                                }
                            }
                            else
                            {
                                exameDate = "";
                            }
                        }
                        else
                        {
                            exameDate = "";
                        }

                        
                        string expirationDate = dtAllEmployees.Rows[i]["expirationDate"].ToString();                        
                        if (expirationDate != "")
                        {
                            if (DateTime.TryParse(expirationDate, out aux))
                            {
                                if ((aux.Day != 1 || aux.Month != 1 || aux.Year != 2000))
                                {
                                    expirationDate = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    expirationDate = "";
                                }
                            }
                            else
                            {
                                expirationDate = "";
                            }
                        }
                        else
                        {
                            expirationDate = "";
                        }

                        
                        string exitDate = dtAllEmployees.Rows[i]["exitDate"].ToString();
                        if (exitDate != "")
                        {
                            if (DateTime.TryParse(exitDate, out aux))
                            {
                                // Only the far-future default exit date is blanked. On import a
                                // blank exit date keeps that same default.
                                if ((aux.Day != 31 || aux.Month != 12 || aux.Year != 2100))
                                {
                                    exitDate = aux.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    exitDate = "";
                                }
                            }
                            else
                            {
                                exitDate = "";
                            }
                        }
                        else
                        {
                            exitDate = "";
                        }
                                                
                        double vacationsTotal = -1;
                        double vacationsOlder = -1;                     
                        // Values that cannot be parsed become -1. A negative value left in the
                        // file is not applied on import, because the import writes vacations only
                        // for values of 0 or more.
                        if (!double.TryParse(dtAllEmployees.Rows[i]["vacationsTotal"].ToString(), out vacationsTotal))
                        {
                            vacationsTotal = -1;
                        }
                       
                        if(!double.TryParse(dtAllEmployees.Rows[i]["vacationsOlder"].ToString(), out vacationsOlder))
                        {
                            vacationsOlder = -1;
                        }
                       
                        // The values follow the column order declared above. The password column
                        // is always written empty, so this export never contains passwords. Birth
                        // and join dates are converted from the stored values and throw if those
                        // are null.
                        dtAux.Rows.Add(new object[] {Convert.ToInt32(dtAllEmployees.Rows[i]["number"]), dtAllEmployees.Rows[i]["name"].ToString(), // number, name
                                Convert.ToDateTime(dtAllEmployees.Rows[i]["dateBirth"]).ToString("yyyy-MM-dd"), Convert.ToDateTime(dtAllEmployees.Rows[i]["joinDate"]).ToString("yyyy-MM-dd"), // dateBirth, joinDate
                                Convert.ToInt32(dtAllEmployees.Rows[i]["gender"]), Convert.ToInt32(dtAllEmployees.Rows[i]["maritalStatus"]), dtAllEmployees.Rows[i]["department"].ToString(), // gender, maritalStatus, department
                                dtAllEmployees.Rows[i]["identityTicket"].ToString(), identityTicketDate, dtAllEmployees.Rows[i]["fiscalNumber"].ToString(), // identityTicket, identityTicketDate, fiscalNumber
                                dtAllEmployees.Rows[i]["socialSecurity"].ToString(), dtAllEmployees.Rows[i]["passportNumber"].ToString(), dtAllEmployees.Rows[i]["rhEmployeeNumber"].ToString(), // socialSecurity, passportNumber, erpCode, rhEmployeeNumber
                                dtAllEmployees.Rows[i]["nib"].ToString(), dtAllEmployees.Rows[i]["address"].ToString(), dtAllEmployees.Rows[i]["postalCode"].ToString(), // NIB, address, postalCode
                                dtAllEmployees.Rows[i]["city"].ToString(), dtAllEmployees.Rows[i]["nationality"].ToString(), dtAllEmployees.Rows[i]["personalHousePhone"].ToString(), //  idCity, nationality, personalHousePhone
                                dtAllEmployees.Rows[i]["personalMobilePhone"].ToString(), dtAllEmployees.Rows[i]["personalEmail"].ToString(), dtAllEmployees.Rows[i]["companyPhone"].ToString(), //  personalMobilePhone, personalEmail, companyPhone
                                dtAllEmployees.Rows[i]["companyMobilePhone"].ToString(), dtAllEmployees.Rows[i]["companyEmail"].ToString(), Convert.ToInt32(dtAllEmployees.Rows[i]["enable"]), dtAllEmployees.Rows[i]["deviceName"].ToString(), //  companyMobilePhone, companyEmail, enable, deviceName
                                datePublicServiceEntry, dtAllEmployees.Rows[i]["professionalSituation"].ToString(), dtAllEmployees.Rows[i]["numberProfessionalSituation"].ToString(), card, //  jatempublicaserentrada, professionalSituation, numberProfessionalSituation, card   
                                dtAllEmployees.Rows[i]["workCity"].ToString(), qrCode, dtAllEmployees.Rows[i]["username"].ToString(), "", // cityOfWork, auxQrCode, username, portalPassword
                                dtAllEmployees.Rows[i]["companyName"].ToString(), dtAllEmployees.Rows[i]["insuranceType"].ToString(), dtAllEmployees.Rows[i]["insuranceCompany"].ToString(), dtAllEmployees.Rows[i]["insurancePolicy"].ToString(),  // companyName, typeInsurance, insuranceCompany, insurancePolicy
                                insuranceStartDate, insuranceEndDate, dtAllEmployees.Rows[i]["aptitudeExam"].ToString(), exameDate, // insuranceStartDate, insuranceEndDate, aptitudeExam, dtExame
                                expirationDate, exitDate, vacationsTotal, vacationsOlder, // expirationDate, exitDate, tfer, tfa   
                                dtAllEmployees.Rows[i]["usernameAD"].ToString()});//loginAD
                    }

                    DownloadExcelFile(Resx.ExcelFile, dtAux);
                }
                else
                {
                    // The catch below logs failures with an empty message, and the user sees no
                    // alert in either case.
                    Log.Debug("dtAllEmployees is null or empty");
                }                
            }
            catch(Exception ex)
            {
                Log.Error("", ex);
            }
        }

        
        /// <summary>
        /// Saves the uploaded file into tempPath, keeping only the file name part of the client
        /// path, and records the full path in session for the consult step. An upload with the same
        /// file name overwrites the earlier file.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            IntegrationExcelFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationExcelFileName);

        }

        /// <summary>
        /// Opens the uploaded workbook, loads its first sheet into dtExcel and builds the grid for
        /// it. Failures are logged and the grid is bound to whatever dtExcel already holds.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {            
                try
                {
                    ButtonImport.Enabled = true;
                    Log.Debug("Process file: " + IntegrationExcelFileName);
                    // Only names containing ".xls" are read; any other file leaves dtExcel
                    // unchanged. If no file was uploaded, the property is null, this call throws,
                    // and the catch logs it.
                    if (IntegrationExcelFileName.Contains(".xls") || IntegrationExcelFileName.Contains(".xlsx"))
                    {
                        using (var stream = File.Open(IntegrationExcelFileName, FileMode.Open, FileAccess.ReadWrite))
                        {
                            using (var reader = ExcelReaderFactory.CreateReader(stream))
                            {
                                // AsDataSet is called without configuration, so each sheet's
                                // columns are named Column0, Column1 and so on, and the header row
                                // stays as data.
                                var result = reader.AsDataSet();

                                if (result.Tables.Count > 0)
                                {
                                    // Only the first sheet is used, and any other sheets are
                                    // ignored.
                                    dtExcel = result.Tables[0];
                                                                                  
                                    // The grid columns are rebuilt for every file, so a sheet with
                                    // a different number of columns gets a matching grid.
                                    ASPxGridView1.Columns.Clear();

                                    //ADD select column
                                    GridViewCommandColumn selCol = new GridViewCommandColumn();
                                    selCol.Caption = Resx.Select;
                                    selCol.Visible = true;
                                    selCol.ShowSelectCheckbox = true;
                                    selCol.ShowClearFilterButton = true;
                                    // Select-all applies to every page, so the import can receive
                                    // rows from pages that are not shown.
                                    selCol.SelectAllCheckboxMode = GridViewSelectAllCheckBoxMode.AllPages;
                                    ASPxGridView1.Columns.Add(selCol);


                                    // Add columns
                                    for (int i = 0; i < dtExcel.Columns.Count; i++)
                                    {
                                        GridViewDataColumn dataCol = new GridViewDataColumn();
                                        dataCol.Caption = "Coluna " + i.ToString();
                                        // These field names match ExcelDataReader's default column
                                        // names, which is how each grid column binds to its sheet
                                        // column.
                                        dataCol.FieldName = "Column" + i.ToString();
                                        dataCol.Visible = true;
                                        ASPxGridView1.Columns.Add(dataCol);
                                    }

                                    // Added after the grid columns are built, so it does not get a
                                    // visible column. This is also why dtExcel has one more column
                                    // than the sheet.
                                    dtExcel.Columns.Add("id", typeof(string));
                                    foreach (DataRow row in dtExcel.Rows)
                                    {
                                        // Each row gets a random 100-character key, used as the
                                        // grid's KeyFieldName to track selection between
                                        // postbacks.
                                        row["id"] = time.track.logic.Utils.RandomString(100);
                                        System.Threading.Thread.Sleep(1);
                                    }

                                    GridViewDataColumn dataColID = new GridViewDataColumn();
                                    dataColID.Caption = "id";
                                    dataColID.FieldName = "id";
                                    dataColID.Visible = false;
                                    ASPxGridView1.Columns.Add(dataColID);

                                    // The grid becomes visible only after a sheet has been read
                                    // successfully.
                                    ASPxGridView1.Visible = true;
                                                                                                                
                                    ASPxGridView1.KeyFieldName = "id";
                                    ASPxGridView1.DataSource = dtExcel;
                                    ASPxGridView1.DataBind();
                                                                        
                                }
                            }
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    // The exception is logged and no message is shown to the user. The
                    // ImportButton stays enabled, because it was enabled before the read.
                    Log.Error("Error open: " + ex.Message, ex);
                }
                        
            



            // Runs whether the read succeeded or not, binding the current dtExcel, which may be
            // the table from an earlier consult.
            ASPxGridView1.KeyFieldName = "id";
            ASPxGridView1.DataSource = dtExcel;
            ASPxGridView1.DataBind();

        }

        
    }
}
