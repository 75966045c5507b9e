/*
 * Vacation planner for one employee and one year. It shows a grid with one row per month and one
 * column per day, marking vacations, approvals, holidays, weekends, absences and department
 * conflicts, and it saves the days the user changes. The calendar is held in twelve month text
 * boxes, each a comma-separated string of one-character day codes. LoadGrid writes the base codes,
 * PaintVacations and PaintAbsenses overwrite single days, and LoadVacAndAbsToGrid turns the codes
 * into cell text that the cell renderer colors. Three dictionaries keyed by yyyy-MM-dd pass hover
 * texts and absence rows from the loaders to the renderer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using time.track.logic;
using System.Linq;
using DevExpress.Web;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using System.Drawing;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.utils;
using System.Web;
using System.Web.UI;
using System.Net.Mime;
using Shared = time.track.utils.Shared;
using SharedUtils = time.track.logic.SharedUtils;
using Resources = time.track.resources.Resources;

namespace TimeTrackPortalNov20
{
    /// <summary>
    /// Apart from its controls, the page's working state is idEmpVacSel, yearVacSel, dtMes,
    /// dtDepartmentVacations, dtAbsencesVacations and the three date-keyed dictionaries.
    /// LoadGridData refills all of them in a fixed order on every consult, year change, popup
    /// toggle and save.
    /// </summary>
    public class WorkFlow_Vacations : BasePageExtended
    {
        protected DevExpress.Web.ASPxButton button1;
        protected DevExpress.Web.ASPxButton button2;
        protected DevExpress.Web.ASPxButton button3;
        protected DevExpress.Web.ASPxButton button4;
        /// <summary>
        /// These are legend texts with Portuguese defaults. loadLanguageResources replaces each one
        /// with its localized resource, so a default remains only if that method fails before
        /// reaching its line.
        /// </summary>
        protected string vacationsolicitation = "Férias Solicitadas";
        protected string vacationsolicitationhalf = "1/2 Férias Solicitadas";
        protected string vacationaprove = "Férias Aprovadas";
        protected string vacationaprovehalf = "1/2 Férias Aprovadas";
        protected string vacationalreadyaprove = "Férias em aprovação";
        protected string vacationalreadyaprovehalf = "1/2 Férias em aprovação";
        protected string Hollidays = "Feriado";
        protected string weekend = "Fim de Semana";


        protected string[] btnNumber;
        /// <summary>
        /// This action code is appended as the third argument of the setBKColorByName onclick call
        /// on every grid cell.
        /// </summary>
        protected int accao;

        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ButtonBack;
        protected DevExpress.Web.ASPxButton ButtonSave;
        protected DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected DevExpress.Web.ASPxLabel ASPxLabel19;
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabelYear;
        protected DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowPopups;
        protected DevExpress.Web.ASPxLabel ASPxLabel23;
        protected DevExpress.Web.ASPxComboBox ASPxComboBoxJustAbs;
        protected DevExpress.Web.ASPxButton ASPxButtonMarkVacations;
        protected DevExpress.Web.ASPxButton ASPxButtonMarkHalfVacations;
        protected DevExpress.Web.ASPxButton ASPxButtonUnMarkVacations;
        protected DevExpress.Web.ASPxButton ASPxButtonApproveVacations;
        protected DevExpress.Web.ASPxGridView ASPxGridViewScalesEdit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFM2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFM2Text;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFA2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFA2Text;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFP2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFP2Text;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divHolidays;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divWeekends;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxAbsenceAsVacations;
        protected DevExpress.Web.ASPxLabel ASPxLabelTotalHave;
        protected DevExpress.Web.ASPxLabel ASPxLabelTotalVacations;
        protected DevExpress.Web.ASPxLabel ASPxLabelDaysOnWhat;
        protected DevExpress.Web.ASPxLabel ASPxLabelOlder;
        protected DevExpress.Web.ASPxLabel ASPxLabelAreFromYearBefore;
        protected DevExpress.Web.ASPxLabel ASPxLabelTotalVacationsMarked;
        protected DevExpress.Web.ASPxLabel ASPxLabelVacationsMarked;
        protected DevExpress.Web.ASPxLabel ASPxLabelTotalVacationsApproved;
        protected DevExpress.Web.ASPxLabel ASPxLabelVacationsApproved;
        protected DevExpress.Web.ASPxLabel ASPxLabelBalance;
        protected DevExpress.Web.ASPxLabel ASPxLabelVacationsAvailable;
        protected DevExpress.Web.ASPxLabel ASPxLabelDescriptionAvailable;
        protected DevExpress.Web.ASPxLabel ASPxLabelVacationOnAccountOfTheFollowingYear;
        protected DevExpress.Web.ASPxLabel ASPxLabelNumberDaysNextYear;
        protected DevExpress.Web.ASPxLabel ASPxLabelAbsencesDueToVacationsOfYear;
        protected DevExpress.Web.ASPxLabel ASPxLabelNumberAbsences;
        protected DevExpress.Web.ASPxLabel ASPxLabelVacationOnAccountOfTheYearBefore;
        protected DevExpress.Web.ASPxLabel ASPxLabelNumberDaysYearBefore;
        protected DevExpress.Web.ASPxLabel ASPxLabel9;
        protected DevExpress.Web.ASPxLabel ASPxLabel22;
        protected DevExpress.Web.ASPxLabel ASPxLabel10;
        protected DevExpress.Web.ASPxLabel ASPxLabel21;
        protected DevExpress.Web.ASPxLabel ASPxLabel3;
        protected DevExpress.Web.ASPxMemo ASPxMemoNotes;
        protected System.Web.UI.WebControls.ImageButton ImageButtonXLS;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected DevExpress.Web.ASPxGridViewExporter ASPxGridViewExporter1;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxWeekendBackColor;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxWeekendTextColor;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxHolidayBackColor;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxHolidayTextColor;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxNivel;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxM13;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxM14;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxApproved;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth1Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth2Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth3Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth4Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth5Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth6Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth7Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth8Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth9Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth10Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth11Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth12Vacations;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth1CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth2CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth3CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth4CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth5CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth6CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth7CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth8CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth9CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth10CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth11CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxMonth12CanInteract;
        protected DevExpress.Web.ASPxTextBox ASPxTextBoxDontAllowCancelApprovedVacations;
        protected DevExpress.Web.ASPxComboBox ASPxComboBoxAction;

        /// <summary>
        /// Holds the id of the employee whose calendar was last loaded, through a consult, a
        /// query-string link or a stored selection. It is read and written through
        /// GetSessionValue/SetSessionValue under its own key. The save handler refuses to run
        /// unless this value is non-empty and equals the employee being saved, so month strings
        /// loaded for one employee are never written onto another.
        /// </summary>
        public string IdEmployeesFromConsult
        {
            get { return GetSessionValue<string>("IdEmployeesFromConsult"); }
            set { SetSessionValue("IdEmployeesFromConsult", value); }
        }

        protected List<DevExpress.Web.ASPxButton> buttons = new List<DevExpress.Web.ASPxButton>();

        /// <summary>
        /// Runs on every request. It stops when ValidateUserAccess fails and localizes the page. On
        /// the first GET it also initializes the shared dictionaries and decides which employee's
        /// calendar to show. On postbacks and callbacks it only rebinds the month table already
        /// built.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            // Localization runs before anything is bound, so labels, breadcrumb and menu stay
            // translated on postbacks and callbacks too.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // A fresh GET clears the consulted employee, so saving requires a calendar to be
                // loaded again on this page.
                IdEmployeesFromConsult = string.Empty;

                AddViewPageAudit("VacationsPerEmployee", "");

                // The dictionaries start empty so the cell renderer can look up dates safely even
                // before any vacations are loaded.
                conflictList = new Dictionary<string, string>();
                dicNameApprovals = new Dictionary<string, string>();
                absencesList = new Dictionary<string, DataRow>();
                // Users limited to their own data are pinned to their own employee id before
                // LoadInitialData runs, because that method loads their calendar straight away.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmpVacSel = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                }

                // Sets up colors, the year list and the permitted actions. For restricted users it
                // also loads the grid immediately.
                LoadInitialData();

                try
                {
                    // A link carrying idEmployee and year opens that employee's calendar directly;
                    // the save handler builds its alert links in this form. This path applies only
                    // to users not limited to their own data, and only when the id is found in
                    // EmployeeList. An unparsable year falls back to the current year.
                    if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && Request.QueryString["idEmployee"] != null && Request.QueryString["year"] != null)
                    {
                        ASPxComboBoxYear.Value = SharedUtils.GetInt(Request.QueryString["year"], DateTime.Now.Year);

                        var emp = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == Request.QueryString["idEmployee"].ToString());
                        if (emp != null)
                        {
                            idEmpVacSel = Request.QueryString["idEmployee"].ToString();
                            IdEmployeesFromConsult = idEmpVacSel;

                            // Focusing the employee in the selection tree keeps the tree
                            // consistent with the loaded calendar. The save handler compares the
                            // focused node with IdEmployeesFromConsult.
                            SelectionTree.SetFocusedNode(emp.IdEmployees, emp.Name);

                            LoadGridData();

                        }
                    }
                    else if (idEmpVacSel != null && idEmpVacSel != "0")
                    {
                        var emp = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == idEmpVacSel);
                        if (emp != null)
                        {
                            IdEmployeesFromConsult = idEmpVacSel;

                            SelectionTree.SetFocusedNode(emp.IdEmployees, emp.Name);
                            ASPxComboBoxYear.Value = yearVacSel;

                            LoadGridData();
                        }
                    }
                    else if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        idEmpVacSel = Request.QueryString["idEmployee"].ToString();
                        IdEmployeesFromConsult = idEmpVacSel;
                    }

                }
                catch
                {

                }
            }

            // Postbacks and callbacks load no data. The grid is rebound to the table in dtMes,
            // only when it exists, so cells, exports and grid events still have rows to work with.
            if (IsPostBack || IsCallback)
            {
                if (dtMes != null)
                {
                    ASPxGridViewScalesEdit.DataSource = dtMes;
                    ASPxGridViewScalesEdit.DataBind();
                }
            }
        }

        /// <summary>
        /// Puts localized texts on labels, buttons, breadcrumb and menu, and overwrites the legend
        /// field defaults. Any failure is logged, and the texts not yet reached keep their markup
        /// or default values.
        /// </summary>
        private void loadLanguageResources()
        {
            try
            {
                UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.Vacations);

                SetActiveMenuItems("ParentAbsencesVacations", "Vacations");

                PageHeaderLabel.Text = Resources.Localization.Resx.Vacations;

                ASPxLabel19.Text = Resources.Localization.Resx.Employee + ":";
                ASPxLabel23.Text = Resources.Localization.Resx.Justification + ":";
                ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";

                // The leading and trailing spaces let these labels sit between the number labels
                // to form one sentence: total, days where, older, are from the previous year.
                ASPxLabelTotalHave.Text = Resources.Localization.Resx.InTotalThereIs + " ";
                ASPxLabelDaysOnWhat.Text = " " + Resources.Localization.Resx.DaysWhere + " ";
                ASPxLabelAreFromYearBefore.Text = " " + Resources.Localization.Resx.AreFromPreviousYear;
                ASPxLabelVacationsMarked.Text = " " + Resources.Localization.Resx.VacationsMarked;
                ASPxLabelVacationsApproved.Text = " " + Resources.Localization.Resx.ApprovedVacation;
                ASPxLabelBalance.Text = Resources.Localization.Resx.Balance + "= ";
                ASPxLabelDescriptionAvailable.Text = " " + Resources.Localization.Resx.TotalApprovedVacationsAbsencesDueToCurrentYear;

                ASPxLabel9.Text = Resources.Localization.Resx.VacationsMarked;
                ASPxLabel10.Text = Resources.Localization.Resx.ApprovedVacation;


                ButtonSave.Text = Resources.Localization.Resx.Save;
                ButtonBack.Text = Resources.Localization.Resx.Back;

                ImageButton1.AlternateText = Resources.Localization.Resx.ExportPdf;

                ConfigureGridResources(ASPxGridViewScalesEdit);

                // Half-day variants reuse the full-day resource with a "1/2 " prefix. Approved
                // half days are the exception and have their own resource.
                vacationsolicitation = Resources.Localization.Resx.VacationsMarked;
                vacationsolicitationhalf = "1/2 " + Resources.Localization.Resx.VacationsMarked;
                vacationaprove = Resources.Localization.Resx.ApprovedVacation;
                vacationaprovehalf = Resources.Localization.Resx.VacationAproveHalfDay;
                vacationalreadyaprove = Resources.Localization.Resx.VacationsInApproval;
                vacationalreadyaprovehalf = "1/2 " + Resources.Localization.Resx.VacationsInApproval;
                Hollidays = Resources.Localization.Resx.Holiday;
                weekend = Resources.Localization.Resx.Weekend;

                ASPxLabel3.Text = Resources.Localization.Resx.Notes;

                ASPxButtonMarkVacations.Text = Resources.Localization.Resx.MarkHolidays;
                ASPxButtonMarkHalfVacations.Text = Resources.Localization.Resx.MarkHalfDayHolidays;
                ASPxButtonUnMarkVacations.Text = Resources.Localization.Resx.Deselect;
                ASPxButtonApproveVacations.Text = Resources.Localization.Resx.ApproveVacation;

                ASPxLabelAbsencesDueToVacationsOfYear.Text = Resources.Localization.Resx.AbsencesDueToVacationsOfYear + "= ";
                ASPxLabelVacationOnAccountOfTheFollowingYear.Text = Resources.Localization.Resx.VacationOnAccountOfTheFollowingYear + "= ";

            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error load resources on vacations", ex);
            }
        }

        /// <summary>
        /// Prepares the page on first load: the color text boxes and legend swatches, the year
        /// list, the justification combo, and the action list and buttons allowed by the user's
        /// functions and parameters. An exception is logged and leaves the remaining setup undone.
        /// </summary>
        private void LoadInitialData()
        {
            try
            {
                ASPxCheckBoxShowPopups.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultShowPopupsVacations;

                // Colors from the parameters are normalized through ColorTranslator.FromHtml and
                // HexConverter. The += appends them to whatever text each box already has from
                // markup, and the boxes then feed the legend swatches below.
                ASPxTextBoxWeekendBackColor.Text += time.track.logic.Utils.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor));
                ASPxTextBoxWeekendTextColor.Text += time.track.logic.Utils.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor));
                ASPxTextBoxHolidayBackColor.Text += time.track.logic.Utils.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor));
                ASPxTextBoxHolidayTextColor.Text += time.track.logic.Utils.HexConverter(ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor));

                divHolidays.Style.Add("background-color", ASPxTextBoxHolidayBackColor.Text);
                divWeekends.Style.Add("background-color", ASPxTextBoxWeekendBackColor.Text);

                // YearDto.GetData(2010, 2050) supplies the selectable years, and the current year
                // is preselected. The save handler still checks the posted year against the range
                // DateTime accepts.
                ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
                ASPxComboBoxYear.DataBind();
                ASPxComboBoxYear.Value = DateTime.Now.Year;

                LoadJustsAbs();

                // All action buttons and the half-day legend entries start hidden. They are shown
                // only for the permissions found below, so a user with no matching function sees
                // no action at all.
                ASPxButtonMarkVacations.Visible = false;
                ASPxButtonMarkHalfVacations.Visible = false;
                ASPxButtonUnMarkVacations.Visible = false;
                ASPxButtonApproveVacations.Visible = false;

                divFM2.Visible = false;
                divFM2Text.Visible = false;
                divFA2.Visible = false;
                divFA2Text.Visible = false;
                divFP2.Visible = false;
                divFP2Text.Visible = false;


                // Action item values are 3 for marking full days, 9 for half days, 1 for unmarking
                // and 2 for approving. Restricted users also need AutomaticApproval on their user
                // to get the approve action; other users need only the function.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    ASPxComboBoxAction.Items.Clear();
                    // Marking full days needs this function. Half-day marking also needs
                    // PortalHalfDayVacations, which additionally reveals the FM2, FA2 and FP2
                    // legend entries.
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b170")) // Marcar férias - MARK_VACATIONS 
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHolidays, 3);  //Vacations
                        ASPxButtonMarkVacations.Visible = true;

                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                        {
                            ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHalfDayHolidays, 9);
                            ASPxButtonMarkHalfVacations.Visible = true;

                            divFM2.Visible = true;
                            divFM2Text.Visible = true;
                            divFA2.Visible = true;
                            divFA2Text.Visible = true;
                            divFP2.Visible = true;
                            divFP2Text.Visible = true;
                        }

                    }
                    // Unmarking requires both the function and the PortalUnmarkVacations
                    // parameter.
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b171") && TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations) // Desmarcar férias - UNMARK_VACATIONS
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.Deselect, 1);
                        ASPxButtonUnMarkVacations.Visible = true;
                    }
                    if (TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalApproveVacationsAdmin) && TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval) // Aprovar férias - VACATIONS_ADMIN_APPROVE
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.ApproveVacation, 2);
                        ASPxButtonApproveVacations.Visible = true;
                    }

                    // No action is preselected, so the user must choose one explicitly.
                    ASPxComboBoxAction.SelectedIndex = -1;
                }
                else
                {
                    ASPxComboBoxAction.Items.Clear();
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b170")) // Marcar férias - MARK_VACATIONS 
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHolidays, 3);  //Vacations
                        ASPxButtonMarkVacations.Visible = true;

                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                        {
                            ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHalfDayHolidays, 9);
                            ASPxButtonMarkHalfVacations.Visible = true;

                            divFM2.Visible = true;
                            divFM2Text.Visible = true;
                            divFA2.Visible = true;
                            divFA2Text.Visible = true;
                            divFP2.Visible = true;
                            divFP2Text.Visible = true;
                        }
                    }
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b171") && TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations) // Desmarcar férias - UNMARK_VACATIONS
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.Deselect, 1);
                        ASPxButtonUnMarkVacations.Visible = true;
                    }
                    // This branch serves users who may see others' data; the approve action
                    // depends on the function alone here. LoadGrid later narrows it for users
                    // without automatic approval.
                    if (TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalApproveVacationsAdmin)) // Aprovar férias - VACATIONS_ADMIN_APPROVE
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.ApproveVacation, 2);
                        ASPxButtonApproveVacations.Visible = true;
                    }

                    ASPxComboBoxAction.SelectedIndex = -1;
                }

                // Restricted users cannot pick another employee, so the selection tree and its
                // label are hidden. Their own calendar, already set in idEmpVacSel by Page_Load,
                // is loaded at once.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabel19.Visible = false;
                    SelectionTree.DdNodes.Visible = false;

                    LoadGridData();
                }

            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error load initial data on vacations! ", ex);
            }
        }

        /// <summary>
        /// Only preselects the first justification item; the item list comes from the markup.
        /// </summary>
        private void LoadJustsAbs()
        {
            ASPxComboBoxJustAbs.SelectedIndex = 0;
        }

        /// <summary>
        /// Turns the twelve month code strings into the grid's data table. Column name holds the
        /// localized month, and day1..dayN hold the localized weekday plus a short state code and
        /// optional hover markers. It must run after LoadGrid, LoadVacations and LoadAbsenses,
        /// because it reads the codes they painted and the dictionaries they filled. The result is
        /// kept in dtMes for rebinding and export.
        /// </summary>
        private void LoadVacAndAbsToGrid()
        {
            var list = new List<string>
            {
                 ASPxTextBoxMonth1Vacations.Text.ToString(),
                ASPxTextBoxMonth2Vacations.Text.ToString(),
                ASPxTextBoxMonth3Vacations.Text.ToString(),
                ASPxTextBoxMonth4Vacations.Text.ToString(),
                ASPxTextBoxMonth5Vacations.Text.ToString(),
                ASPxTextBoxMonth6Vacations.Text.ToString(),
                 ASPxTextBoxMonth7Vacations.Text.ToString(),
                ASPxTextBoxMonth8Vacations.Text.ToString(),
                ASPxTextBoxMonth9Vacations.Text.ToString(),
                ASPxTextBoxMonth10Vacations.Text.ToString(),
                ASPxTextBoxMonth11Vacations.Text.ToString(),
                ASPxTextBoxMonth12Vacations.Text.ToString()
            };

            // Thirty-one day columns fit the longest month. Shorter months supply fewer values, so
            // their trailing columns stay empty.
            DataTable dt = new DataTable();

            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("day1", typeof(string));
            dt.Columns.Add("day2", typeof(string));
            dt.Columns.Add("day3", typeof(string));
            dt.Columns.Add("day4", typeof(string));
            dt.Columns.Add("day5", typeof(string));
            dt.Columns.Add("day6", typeof(string));
            dt.Columns.Add("day7", typeof(string));
            dt.Columns.Add("day8", typeof(string));
            dt.Columns.Add("day9", typeof(string));
            dt.Columns.Add("day10", typeof(string));
            dt.Columns.Add("day11", typeof(string));
            dt.Columns.Add("day12", typeof(string));
            dt.Columns.Add("day13", typeof(string));
            dt.Columns.Add("day14", typeof(string));
            dt.Columns.Add("day15", typeof(string));
            dt.Columns.Add("day16", typeof(string));
            dt.Columns.Add("day17", typeof(string));
            dt.Columns.Add("day18", typeof(string));
            dt.Columns.Add("day19", typeof(string));
            dt.Columns.Add("day20", typeof(string));
            dt.Columns.Add("day21", typeof(string));
            dt.Columns.Add("day22", typeof(string));
            dt.Columns.Add("day23", typeof(string));
            dt.Columns.Add("day24", typeof(string));
            dt.Columns.Add("day25", typeof(string));
            dt.Columns.Add("day26", typeof(string));
            dt.Columns.Add("day27", typeof(string));
            dt.Columns.Add("day28", typeof(string));
            dt.Columns.Add("day29", typeof(string));
            dt.Columns.Add("day30", typeof(string));
            dt.Columns.Add("day31", typeof(string));

            List<string> result = new List<string>();
            DateTime dtAux;
            for (int i = 0; i < list.Count; i++)
            {
                // dtAux supplies the month name and the day count. February therefore fills 29
                // columns in a leap year and 28 otherwise.
                dtAux = new DateTime(yearVacSel, (i + 1), 1);

                result.Add(ObtemMes(dtAux.Month));

                int numberDaysInMonth = DateTime.DaysInMonth(dtAux.Year, dtAux.Month);

                int j = 0;
                for (int k = 0; k < numberDaysInMonth; k++)
                {
                    // Each month string alternates code and comma, so day k's code sits at index
                    // 2k and j advances by two per day. For example, "1,4,8," gives '1' for day 1,
                    // '4' for day 2 and '8' for day 3.
                    char m = (list[i])[j];
                    j = j + 2;

                    DateTime dtAux2 = new DateTime(yearVacSel, (i + 1), k + 1);
                    // Up to three markers carry the date into the cell text so the renderer can
                    // find hover data. #C<date># marks a department conflict, ?N<date>? the names
                    // of lower-level approvers, and !Z<date>! an absence. The renderer strips all
                    // three before display.
                    string conf = "";
                    if (conflictList.ContainsKey(dtAux2.ToString("yyyy-MM-dd")))
                    {
                        conf = " #C" + dtAux2.ToString("yyyy-MM-dd") + "#";
                    }

                    string conf2 = "";
                    if (dicNameApprovals.ContainsKey(dtAux2.ToString("yyyy-MM-dd")))
                    {
                        conf2 = " ?N" + dtAux2.ToString("yyyy-MM-dd") + "?";
                    }

                    string conf3 = "";
                    if (absencesList.ContainsKey(dtAux2.ToString("yyyy-MM-dd")))
                    {
                        conf3 = " !Z" + dtAux2.ToString("yyyy-MM-dd") + "!";
                    }


                    // Code to text mapping: 1 plain workday, 2 FA, 3 FM, 4 weekend, 5 J, 6 I, 7
                    // and F FO, 8 F, 9 FM2, A FA2, B FP, C FP2, D FPA, E FPA2, W DS, Z the ZZ
                    // placeholder. Any other character adds no entry for that day. For example,
                    // code 3 on a Monday gives the localized Monday abbreviation followed by "
                    // FM", plus any markers.
                    switch (m)
                    {
                        case '1':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + conf + conf2  + conf3);
                            break;
                        case '2':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FA" + conf + conf2 + conf3);
                            break;
                        case '3':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FM" + conf + conf2 + conf3);
                            break;
                        // Code 4 on a Saturday or Sunday gets no suffix. On other days it gets "
                        // F", which the renderer and the PDF export color as a holiday.
                        case '4':
                            if (dtAux2.DayOfWeek.ToString().Equals("Saturday") || dtAux2.DayOfWeek.ToString().Equals("Sunday"))
                                result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + conf + conf2 + conf3);
                            else
                                result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " F" + conf + conf2 + conf3);
                            break;
                        case '5':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " J " + conf + conf2 + conf3);
                            break;
                        case '6':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " I" + conf + conf2 + conf3);
                            break;
                        case '7':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FO" + conf + conf2 + conf3);
                            break;
                        case '8':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " F" + conf + conf2 + conf3);
                            break;
                        case '9':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FM2" + conf + conf2 + conf3);
                            break;
                        case 'A':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FA2" + conf + conf2 + conf3);
                            break;
                        case 'B':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FP" + conf + conf2 + conf3);
                            break;
                        case 'C':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FP2" + conf + conf2 + conf3);
                            break;
                        case 'D':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FPA" + conf + conf2 + conf3);
                            break;
                        case 'E':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FPA2" + conf + conf2 + conf3);
                            break;
                        case 'F':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " FO" + conf + conf2 + conf3);
                            break;
                        case 'W':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " DS" + conf + conf2 + conf3);
                            break;
                        case 'Z':
                            result.Add(ObtemDiaSemana(dtAux2.DayOfWeek.ToString()) + " ZZ" + conf + conf2 + conf3);
                            break;
                    }
                }
                // One row is added per month; result is cleared so the next month starts with its
                // own name.
                dt.Rows.Add(result.ToArray());
                result.Clear();
            }

            // Keeping the table in dtMes lets Page_Load rebind it on later requests, and lets the
            // Excel export read it without querying again.
            dtMes = dt;

            ASPxGridViewScalesEdit.DataSource = dt;
            ASPxGridViewScalesEdit.DataBind();


        }

        /// <summary>
        /// Loads the absences flagged to show on the vacation calendar for idEmpVacSel and the
        /// selected year, and marks each one's start day with code Z through PaintAbsenses.
        /// absencesList is rebuilt from scratch so entries from another employee or year cannot
        /// reach the renderer.
        /// </summary>
        private void LoadAbsenses()
        {
            absencesList = new Dictionary<string, DataRow>();

            int yearAux = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            dtAbsencesVacations = TimeTrackLogic.Logic.DbMethods.GetEmployeeAbsencesShowInVacations(idEmpVacSel, yearAux);

            for (int i = 0; i < dtAbsencesVacations.Rows.Count; i++)
            {
                // Each absence row is painted at its start day. The row itself is stored for the
                // renderer, which reads abbreviation, code and colors from it.
                var startDate = Convert.ToDateTime(dtAbsencesVacations.Rows[i]["startDate"].ToString());
                var endDate = Convert.ToDateTime(dtAbsencesVacations.Rows[i]["endDate"].ToString());

                PaintAbsenses(startDate, endDate, dtAbsencesVacations.Rows[i]);
            }
        }

        /// <summary>
        /// Marks the day of init with code Z in its month string, unless that day already carries a
        /// vacation code (2, 3, 9, A, B, C, D or E); vacations painted earlier therefore win over
        /// absences. For a date with several absences, the first row seen is the one kept in
        /// absencesList. The method reads and rewrites all twelve month boxes, so it must run after
        /// PaintVacations within the same load.
        /// </summary>
        private void PaintAbsenses(DateTime init, DateTime end, DataRow dr)
        {
            var list = new List<string>
            {
                 ASPxTextBoxMonth1Vacations.Text.ToString(),
                ASPxTextBoxMonth2Vacations.Text.ToString(),
                ASPxTextBoxMonth3Vacations.Text.ToString(),
                ASPxTextBoxMonth4Vacations.Text.ToString(),
                ASPxTextBoxMonth5Vacations.Text.ToString(),
                ASPxTextBoxMonth6Vacations.Text.ToString(),
                 ASPxTextBoxMonth7Vacations.Text.ToString(),
                ASPxTextBoxMonth8Vacations.Text.ToString(),
                ASPxTextBoxMonth9Vacations.Text.ToString(),
                ASPxTextBoxMonth10Vacations.Text.ToString(),
                ASPxTextBoxMonth11Vacations.Text.ToString(),
                ASPxTextBoxMonth12Vacations.Text.ToString()
            };

            var day = init.Day;
            var month = init.Month;

            // Splitting "1,4,8," yields one entry per day plus a trailing empty string, so index
            // day-1 holds that day's code.
            var arrayDay = list[month - 1].Split(',');

            if (arrayDay[day - 1] != "2" && arrayDay[day - 1] != "3" && arrayDay[day - 1] != "9" && arrayDay[day - 1] != "A" && arrayDay[day - 1] != "B" && arrayDay[day - 1] != "C" && arrayDay[day - 1] != "D" && arrayDay[day - 1] != "E")
            {
                arrayDay[day - 1] = "Z";

                if (!absencesList.ContainsKey(init.ToString("yyyy-MM-dd")))
                {
                    absencesList.Add(init.ToString("yyyy-MM-dd"), dr);
                }

                // Rejoining skips empty entries and puts a comma after each code. This restores
                // the layout that LoadVacAndAbsToGrid reads at index 2k.
                var aux = "";
                for (int xx = 0; xx < arrayDay.Length; xx++)
                {
                    if (arrayDay[xx] != "")
                    {
                        aux += arrayDay[xx] + ",";
                    }
                }
                list[month - 1] = aux;
            }

            // All twelve boxes are rewritten, even though at most one month changed, because the
            // list was built from all of them.
            ASPxTextBoxMonth1Vacations.Text = list[0];
            ASPxTextBoxMonth2Vacations.Text = list[1];
            ASPxTextBoxMonth3Vacations.Text = list[2];
            ASPxTextBoxMonth4Vacations.Text = list[3];
            ASPxTextBoxMonth5Vacations.Text = list[4];
            ASPxTextBoxMonth6Vacations.Text = list[5];
            ASPxTextBoxMonth7Vacations.Text = list[6];
            ASPxTextBoxMonth8Vacations.Text = list[7];
            ASPxTextBoxMonth9Vacations.Text = list[8];
            ASPxTextBoxMonth10Vacations.Text = list[9];
            ASPxTextBoxMonth11Vacations.Text = list[10];
            ASPxTextBoxMonth12Vacations.Text = list[11];
        }

        /// <summary>
        /// Paints each vacation day and fills the summary labels for idEmpVacSel in the selected
        /// year. It loads the employee's and the department's vacations, recalculates and reads the
        /// year resume, and decides for each unapproved record whether it is handled at another
        /// approval level. It also fills conflictList and dicNameApprovals and counts marked,
        /// approved and absence days. It must run after LoadGrid has written the base month strings
        /// and before LoadAbsenses.
        /// </summary>
        private void LoadVacations()
        {
            conflictList = new Dictionary<string, string>();
            dicNameApprovals = new Dictionary<string, string>();

            int yearAux = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            // Labels are reset first, so an empty year or an early failure shows zeros instead of
            // the previous employee's figures.
            ASPxLabelTotalVacations.Text = "0";
            ASPxLabelOlder.Text = "0";
            ASPxLabelTotalVacationsMarked.Text = "0";
            ASPxLabelTotalVacationsApproved.Text = "0";
            ASPxLabelVacationsAvailable.Text = "0";
            ASPxLabelNumberDaysNextYear.Text = "0";
            ASPxLabelNumberDaysYearBefore.Text = "0";
            ASPxLabelNumberAbsences.Text = "0";

            ASPxTextBoxM14.Text = "0";

            // All vacation records of the employee for the year are fetched. Only those starting
            // inside the year are painted below.
            DataTable dtEmpVacations = TimeTrackLogic.Logic.DbMethods.GetEmployeeAllVacationsYear(idEmpVacSel, yearAux);
            //Departamento do Funcionário
            string idDepartment = Oids.idDepartment.ToString();
            // The department comes from the first vacation row when there is one, otherwise from
            // the employee in EmployeeList, otherwise it stays Oids.idDepartment. It selects which
            // department's vacations feed both the conflict hints and the save handler's
            // department limit.
            if (dtEmpVacations != null && dtEmpVacations.Rows.Count > 0)
                idDepartment = dtEmpVacations.Rows[0]["idDepartment"].ToString();
            else
            {
                var empAux = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == idEmpVacSel);

                if (empAux != null)
                    idDepartment = empAux.Department.IdDepartment.ToString();
            }

            // dtDepartmentVacations stays on the page for ASPxButtonSave_Click, which counts its
            // rows per day against LimitDepartmentVacations.
            dtDepartmentVacations = TimeTrackLogic.Logic.DbMethods.GetAllVacationsYearByDepartment(yearAux, idDepartment);
            DataTable dtDepartmentVacationsCopy = null;
            // Conflict hints work on a copy of the department table. They are built only for users
            // who may see others' data, and only when both the employee and the department have
            // vacations.
            if (dtEmpVacations != null && dtEmpVacations.Rows.Count > 0 && dtDepartmentVacations != null && dtDepartmentVacations.Rows.Count > 0 && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                dtDepartmentVacationsCopy = dtDepartmentVacations.Copy();


            // The resume is recalculated before it is read, so total, older, used and notes
            // reflect the current records.
            TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmpVacSel, yearAux);

            DataTable dtEmployeeVacationsResume = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(idEmpVacSel, yearAux);

            double total = SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["total"].ToString(), 0);
            double older = SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["older"].ToString(), 0);
            // Days carried over from older years count only once olderApproved is set. For
            // example, total 22, approved older 3 and used 10 give 25 in total and 15 available;
            // with older not approved the figures are 22 and 12.
            if (!Convert.ToBoolean(dtEmployeeVacationsResume.Rows[0]["olderApproved"]))
                older = 0;

            var totalVacations = total + older;

            ASPxLabelTotalVacations.Text = totalVacations.ToString();
            ASPxLabelOlder.Text = older.ToString(); ;

            double used = SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["used"].ToString(), 0);

            ASPxLabelVacationsAvailable.Text = (totalVacations - used).ToString();

            // The notes memo shows the resume's notes. The save handler writes the memo back
            // through RefreshVacationsResume.
            ASPxMemoNotes.Text = dtEmployeeVacationsResume.Rows[0]["notes"].ToString();

            // The flag columns are added with defaults false, false and empty when the query does
            // not return them, so the loops below can read them on every row.
            if (!dtEmpVacations.Columns.Contains("alreadyApproved"))
            {
                DataColumn dtc = new DataColumn("alreadyApproved", typeof(bool));
                dtc.DefaultValue = false;
                dtEmpVacations.Columns.Add(dtc);
            }
            if (!dtEmpVacations.Columns.Contains("alreadyApprovedByLower"))
            {
                DataColumn dtc = new DataColumn("alreadyApprovedByLower", typeof(bool));
                dtc.DefaultValue = false;
                dtEmpVacations.Columns.Add(dtc);
            }
            if(!dtEmpVacations.Columns.Contains("nameApprovals"))
            {
                DataColumn dtc = new DataColumn("nameApprovals", typeof(string));
                dtc.DefaultValue = "";
                dtEmpVacations.Columns.Add(dtc);
            }

            if (dtEmpVacations != null && dtEmpVacations.Rows.Count > 0)
            {
                try
                {
                    // Approval-level view: when both approval-by-levels parameters are on and the
                    // viewer may see others' data, each unapproved record is checked against the
                    // viewer's place in the approval chain.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsVacations && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        var drs = dtEmpVacations.Select("approved = 'False' ");
                        if (drs != null && drs.Length > 0)
                        {
                            // Descendants of the current user, each with a level column, are
                            // fetched once. Their level is compared below with the levelOfApproval
                            // recorded for each vacation.
                            var dtDescendants = TimeTrackLogic.Logic.DbMethods.GetEmployeeDescendants(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                            foreach (var dr in drs)
                            {
                                // Here approved means "handled elsewhere". It starts true and
                                // becomes false only when the viewer is the next approver, or is
                                // an admin with nothing to show. A true value flags the row
                                // alreadyApproved, which PaintVacations paints as FP or FP2.
                                bool approved = true;

                                var dtApprovals = TimeTrackLogic.Logic.DbMethods.GetApprovalsById(dr["idVacations"].ToString());

                                // Without approval rows, the escalation clock starts at the
                                // vacation's start date and nApp is 0. With approval rows, it
                                // starts at the first row's createdAt and nApp takes that row's
                                // levelOfApproval.
                                var createdDate = Convert.ToDateTime(dr["startDate"]);
                                int nApp = 0;
                                if (dtApprovals != null && dtApprovals.Rows.Count > 0)
                                {
                                    nApp = Convert.ToInt32(dtApprovals.Rows[0]["levelOfApproval"]);
                                    createdDate = Convert.ToDateTime(dtApprovals.Rows[0]["createdAt"]);

                                    // A non-empty approver list means someone lower in the chain
                                    // has approved. The row is flagged alreadyApprovedByLower and
                                    // the approvers' names are gathered.
                                    if (dtApprovals.Rows[0]["idEmployeesWhoApproved"].ToString() != "")
                                    {
                                        dr["alreadyApprovedByLower"] = true;

                                        foreach (DataRow drr in dtApprovals.Rows)
                                        {
                                            // idEmployeesWhoApproved holds ';'-separated ids. Each
                                            // known employee adds first and last name, or the
                                            // single name, to nameApprovals joined by "; ". For
                                            // example, approvers named "A B C" and "D" give "A C;
                                            // D".
                                            string[] arrayIdL = drr["idEmployeesWhoApproved"].ToString().Split(';');
                                            for (int o = 0; o < arrayIdL.Length; o++)
                                            {
                                                var id = arrayIdL[o];

                                                var emp = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                                if (emp != null)
                                                {
                                                    var name = emp.Name;
                                                    string[] arrayName = name.Split(' ');
                                                    if (arrayName.Length > 1)
                                                        dr["nameApprovals"] = dr["nameApprovals"]?.ToString() + (dr["nameApprovals"].ToString() == "" ? arrayName[0] + " " + arrayName[arrayName.Length - 1] : "; " + arrayName[0] + " " + arrayName[arrayName.Length - 1]);
                                                    else
                                                        dr["nameApprovals"] = dr["nameApprovals"]?.ToString() + (dr["nameApprovals"].ToString() == "" ? name : "; " + name);
                                                }
                                            }
                                        }
                                    }
                                }

                                // nLevel stays 0 when the owner is not among the viewer's
                                // descendants. Since 0 is not above nApp, such a record stays
                                // flagged unless the admin rule below clears it.
                                int nLevel = 0;
                                if (dtDescendants != null)
                                {
                                    foreach (DataRow dradd in dtDescendants.Rows)
                                    {
                                        if (dradd["idEmployees"].ToString() == dr["idEmployees"].ToString())
                                        {
                                            nLevel = Convert.ToInt32(dradd["level"]);
                                            break;
                                        }
                                    }
                                }
                                // The viewer is the next approver when nLevel equals nApp+1. When
                                // the owner is further down and ApprovalLevelUp is on, every
                                // NumberDaysRaiseApprovalLevel days since createdDate raise nApp
                                // by one. For example, with nLevel 3, nApp 0, a limit of 5 and 12
                                // days elapsed: 12 > 5 gives nApp 1, then 7 > 5 gives nApp 2,
                                // making the viewer next.
                                if (nLevel > nApp)
                                {
                                    if (nLevel == nApp + 1)
                                    {
                                        approved = false;
                                    }
                                    else
                                    {
                                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                                        {
                                            int nDays = (int)(DateTime.Now - createdDate).TotalDays;
                                            // The loop runs only while the remaining days exceed
                                            // the limit, so with exactly 5 elapsed days and a
                                            // limit of 5 nothing is raised.
                                            while (nDays  > TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel)
                                            {
                                                nApp++;
                                                if (nLevel == nApp + 1)
                                                {
                                                    approved = false;
                                                    break;
                                                }
                                                nDays = nDays - TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel;
                                            }
                                        }
                                    }

                                }

                                //Se é Admin não conta, excepto se tem nivel de aprovação
                                if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin && approved && nLevel == 0 && dr["nameApprovals"].ToString() == "")
                                {
                                    approved = false;
                                }

                                // Flagged rows are painted as pending elsewhere; unflagged
                                // unapproved rows are painted as marked, or as approved by a lower
                                // level.
                                if (approved)
                                {
                                    dr["alreadyApproved"] = true;
                                }
                            }
                        }
                    }



                }
                catch (Exception ex)
                {
                    // Any failure in the level checks is logged with an empty message. Rows keep
                    // whatever flags were set so far, and the totals below still run.
                    Shared.Log.Error("", ex);
                }

                // totalMarked sums the return values of PaintVacations, approved days included.
                // totalApproved is raised inside PaintVacations through its ref parameter.
                double totalMarked = 0;
                double totalApproved = 0;

                for (int i = 0; i < dtEmpVacations.Rows.Count; i++)
                {
                    // Only records starting inside the selected year are counted and painted, with
                    // January 1 of the next year as the exclusive upper bound.
                    if (Convert.ToDateTime(dtEmpVacations.Rows[i]["startDate"].ToString()) >= new DateTime(yearAux, 1, 1) && Convert.ToDateTime(dtEmpVacations.Rows[i]["startDate"].ToString()) < new DateTime(yearAux + 1, 1, 1))
                    {
                        var startDate = Convert.ToDateTime(dtEmpVacations.Rows[i]["startDate"].ToString());
                        var approved = Convert.ToBoolean(dtEmpVacations.Rows[i]["approved"].ToString());
                        var numberDays = SharedUtils.GetDouble(dtEmpVacations.Rows[i]["numberDays"].ToString(), 0);
                        var alreadyApproved = Convert.ToBoolean(dtEmpVacations.Rows[i]["alreadyApproved"].ToString());
                        var alreadyApprovedByLower = Convert.ToBoolean(dtEmpVacations.Rows[i]["alreadyApprovedByLower"].ToString());
                        var nameApprovals = dtEmpVacations.Rows[i]["nameApprovals"].ToString();
                        

                        //Se estiver marcado para outros faz aviso contudo pode marcar
                        if (dtDepartmentVacationsCopy != null && dtDepartmentVacationsCopy.Rows.Count > 0)
                        {
                            // A conflict is any department row of another employee that starts on
                            // or after this start and ends by the end of the same day. The other
                            // employees' HTML-encoded names are listed one per line under the
                            // date, and only the first list per date is kept.
                            var drs = dtDepartmentVacationsCopy.Select(string.Format("startDate >= '{0}' AND endDate <= '{1}' AND idEmployees <> '{2}' ", time.track.logic.Utils.DateTimeToString(startDate), time.track.logic.Utils.DateTimeToString(startDate.GetEndDay()), idEmpVacSel));
                            if (drs.Length > 0)
                            {
                                string desc = startDate.ToString("yyyy-MM-dd");
                                foreach (DataRow dr in drs)
                                {
                                    if (desc != "")
                                        desc += "</br>";
                                    desc += " - " + HttpUtility.HtmlEncode(dr["name"]?.ToString());
                                }

                                if (!conflictList.ContainsKey(startDate.ToString("yyyy-MM-dd")))
                                {
                                    conflictList.Add(startDate.ToString("yyyy-MM-dd"), "<div>" + desc + "</div>");
                                }
                            }
                        }
                        // For a record still unapproved but approved by someone lower, the
                        // approvers' names become an HTML hover list keyed by the start date.
                        if (!approved && alreadyApprovedByLower)
                        {
                            if (nameApprovals != "")
                            {
                                string a = startDate.ToString("yyyy-MM-dd");
                                foreach (string str in nameApprovals.Split(';'))
                                {
                                    if (str.Trim() != "")
                                    {
                                        if(a!="")
                                            a += "</br>";
                                        a += " - " + HttpUtility.HtmlEncode(str.Trim());
                                    }
                                }

                                dicNameApprovals.Add(startDate.ToString("yyyy-MM-dd"), "<div>" + a + "</div>");
                            }
                        }

                        totalMarked += PaintVacations(idEmpVacSel, startDate, approved, numberDays, alreadyApproved, alreadyApprovedByLower, ref totalApproved);
                    }
                }

                ASPxLabelTotalVacationsMarked.Text = totalMarked.ToString();
                // ASPxTextBoxM14 carries the same total as the label for use by the page.
                ASPxTextBoxM14.Text = totalMarked.ToString();

                ASPxLabelTotalVacationsApproved.Text = totalApproved.ToString();
            }

            // Absences that discount vacations are counted month by month in three buckets. The
            // buckets are this year's, those charged to next year, and the previous year's charged
            // forward, which reuses the NextYear query with year-1. An absence over 300 minutes
            // counts as a full day, otherwise as half a day: 6h00 is 360 minutes and counts 1,
            // while 5h00 is exactly 300 and counts 0.5.
            double numberAbsences = 0;
            double numberDaysNextYear = 0;
            double numberDaysYearBefore = 0;

            for (int i = 1; i < 13; i++)
            {
                // There are twelve month calls per bucket, and a null table adds nothing.
                var dtEmployeeAbsencesDiscountVacations = TimeTrackLogic.Logic.DbMethods.GetEmployeeAbsencesDiscountVacations(idEmpVacSel, yearAux, i);

                if (dtEmployeeAbsencesDiscountVacations != null)
                    foreach (DataRow dr in dtEmployeeAbsencesDiscountVacations.Rows)
                    {
                        TimeSpan ts = new TimeSpan(Convert.ToInt32(dr["hours"]), Convert.ToInt32(dr["minutes"]), 0);
                        if (ts.TotalMinutes > 300)
                            numberAbsences++;
                        else
                            numberAbsences += 0.5;
                    }

                var dtEmployeeAbsencesDiscountVacationsNextYear = TimeTrackLogic.Logic.DbMethods.GetEmployeeAbsencesDiscountVacationsNextYear(idEmpVacSel, yearAux, i);

                if (dtEmployeeAbsencesDiscountVacationsNextYear != null)
                    foreach (DataRow dr in dtEmployeeAbsencesDiscountVacationsNextYear.Rows)
                    {
                        TimeSpan ts = new TimeSpan(Convert.ToInt32(dr["hours"]), Convert.ToInt32(dr["minutes"]), 0);
                        if (ts.TotalMinutes > 300)
                            numberDaysNextYear++;
                        else
                            numberDaysNextYear += 0.5;
                    }

                var dtEmployeeAbsencesDiscountVacationsYearBefore = TimeTrackLogic.Logic.DbMethods.GetEmployeeAbsencesDiscountVacationsNextYear(idEmpVacSel, yearAux - 1, i);

                if (dtEmployeeAbsencesDiscountVacationsYearBefore != null)
                    foreach (DataRow dr in dtEmployeeAbsencesDiscountVacationsYearBefore.Rows)
                    {
                        TimeSpan ts = new TimeSpan(Convert.ToInt32(dr["hours"]), Convert.ToInt32(dr["minutes"]), 0);
                        if (ts.TotalMinutes > 300)
                            numberDaysYearBefore++;
                        else
                            numberDaysYearBefore += 0.5;
                    }
            }

            // ASPxTextBoxAbsenceAsVacations carries the same number as the label for use by the
            // page.
            ASPxTextBoxAbsenceAsVacations.Text = numberAbsences.ToString();
            ASPxLabelNumberAbsences.Text = numberAbsences.ToString();
            ASPxLabelNumberDaysNextYear.Text = numberDaysNextYear.ToString();
            ASPxLabelNumberDaysYearBefore.Text = numberDaysYearBefore.ToString();
        }

        /// <summary>
        /// Writes one vacation day's code into its month string and returns how many marked days
        /// that day counts; approved days are also added to nDaysApp. Approved full days get 2, and
        /// only with a schedule; approved half days get A. Days handled elsewhere get B or C, days
        /// approved by a lower level get D or E, and others get 3 or 9. For example, an approved
        /// full day without a schedule returns 0, adds nothing and keeps its previous code.
        /// </summary>
        private double PaintVacations(string idEmployee, DateTime dateVacations, bool approved, double numberDays, bool alreadyApproved,
            bool alreadyApprovedByLower, ref double nDaysApp)
        {
            var list = new List<string>
            {
                 ASPxTextBoxMonth1Vacations.Text.ToString(),
                ASPxTextBoxMonth2Vacations.Text.ToString(),
                ASPxTextBoxMonth3Vacations.Text.ToString(),
                ASPxTextBoxMonth4Vacations.Text.ToString(),
                ASPxTextBoxMonth5Vacations.Text.ToString(),
                ASPxTextBoxMonth6Vacations.Text.ToString(),
                 ASPxTextBoxMonth7Vacations.Text.ToString(),
                ASPxTextBoxMonth8Vacations.Text.ToString(),
                ASPxTextBoxMonth9Vacations.Text.ToString(),
                ASPxTextBoxMonth10Vacations.Text.ToString(),
                ASPxTextBoxMonth11Vacations.Text.ToString(),
                ASPxTextBoxMonth12Vacations.Text.ToString()
            };

            // totalDays starts at one day. It drops to 0.5 for half days, or to 0 for an approved
            // full day without a schedule.
            double totalDays = 0;

            totalDays++;

            var day = dateVacations.Day;
            var month = dateVacations.Month;

            // The month string is split as in PaintAbsenses, so index day-1 is the day's code.
            var arrayDay = list[month - 1].Split(',');

            // With VacationsWithoutSchedule every day counts as scheduled. Otherwise the
            // employee's schedule for that date decides, and a null schedule counts as none.
            bool employeeHasSchedule;
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                employeeHasSchedule = true;
            else
            {
                var schedule = Core.GetScheduleFromDate(idEmployee, dateVacations);
                employeeHasSchedule = schedule != null && schedule.EmployeeHasSchedule;
            }

            if (approved)
            {
                // Only a numberDays of exactly 0.5 is a half day; any other value, including 1, is
                // treated as a full day. An approved half day returns 0.5 and adds 0.5 to
                // nDaysApp.
                if(numberDays ==0.5)
                {
                    arrayDay[day - 1] = "A";
                    totalDays -= 0.5;
                    nDaysApp = nDaysApp + 0.5;
                }
                else if (employeeHasSchedule)
                {
                    arrayDay[day - 1] = "2";
                    nDaysApp = nDaysApp + 1;
                }
                else
                    totalDays--;
            }
            else if (alreadyApproved)
            {
                if (numberDays == 0.5)
                {
                    arrayDay[day - 1] = "C";
                    totalDays -= 0.5;
                }
                else
                {
                     arrayDay[day - 1] = "B";
                }
            }
            else if (alreadyApprovedByLower)
            {
                if (numberDays == 0.5)
                {
                    arrayDay[day - 1] = "E";
                    totalDays -= 0.5;
                }
                else
                {
                    arrayDay[day - 1] = "D";
                }
            }
                
            else
            {
                if (numberDays == 0.5)
                {
                    arrayDay[day - 1] = "9";
                    totalDays -= 0.5;
                }
                    
                else
                    arrayDay[day - 1] = "3";
            }

            // The string is rejoined as in PaintAbsenses so the month keeps its code-comma layout.
            string result = "";
            for (int x = 0; x < arrayDay.Length; x++)
            {
                if (arrayDay[x] != "")
                {
                    result += arrayDay[x] + ",";
                }
            }
            list[month - 1] = result;



            ASPxTextBoxMonth1Vacations.Text = list[0];
            ASPxTextBoxMonth2Vacations.Text = list[1];
            ASPxTextBoxMonth3Vacations.Text = list[2];
            ASPxTextBoxMonth4Vacations.Text = list[3];
            ASPxTextBoxMonth5Vacations.Text = list[4];
            ASPxTextBoxMonth6Vacations.Text = list[5];
            ASPxTextBoxMonth7Vacations.Text = list[6];
            ASPxTextBoxMonth8Vacations.Text = list[7];
            ASPxTextBoxMonth9Vacations.Text = list[8];
            ASPxTextBoxMonth10Vacations.Text = list[9];
            ASPxTextBoxMonth11Vacations.Text = list[10];
            ASPxTextBoxMonth12Vacations.Text = list[11];

            // totalDays is always 1, 0.5 or 0.
            return totalDays;
        }

        #region funções
        /// <summary>
        /// Maps an English DayOfWeek name to its localized three-letter resource; any other input
        /// is returned unchanged. Weekend detection in LoadGrid and in both renderers compares
        /// against these localized strings.
        /// </summary>
        private string ObtemDiaSemana(string p)
        {
            if (p.Equals("Monday"))
                return Resources.Localization.Resx.Monday3;
            if (p.Equals("Tuesday"))
                return Resources.Localization.Resx.Tuesday3;
            if (p.Equals("Wednesday"))
                return Resources.Localization.Resx.Wednesday3;
            if (p.Equals("Thursday"))
                return Resources.Localization.Resx.Thursday3;
            if (p.Equals("Friday"))
                return Resources.Localization.Resx.Friday3;
            if (p.Equals("Saturday"))
                return Resources.Localization.Resx.Saturday3;
            if (p.Equals("Sunday"))
                return Resources.Localization.Resx.Sunday3;
            else
                return p;
        }

        /// <summary>
        /// Returns the localized month name for 1 to 12, and an empty string for any other number.
        /// </summary>
        private string ObtemMes(int p)
        {
            switch (p)
            {
                case 1:
                    return Resources.Localization.Resx.January;
                case 2:
                    return Resources.Localization.Resx.February;
                case 3:
                    return Resources.Localization.Resx.March;
                case 4:
                    return Resources.Localization.Resx.April;
                case 5:
                    return Resources.Localization.Resx.May;
                case 6:
                    return Resources.Localization.Resx.June;
                case 7:
                    return Resources.Localization.Resx.July;
                case 8:
                    return Resources.Localization.Resx.August;
                case 9:
                    return Resources.Localization.Resx.September;
                case 10:
                    return Resources.Localization.Resx.October;
                case 11:
                    return Resources.Localization.Resx.November;
                case 12:
                    return Resources.Localization.Resx.December;
                default:
                    return "";
            }
        }
        #endregion


        /// <summary>
        /// Saves the calendar held in the twelve month text boxes for the consulted employee and
        /// year. It first guards the consulted employee, the year, the selected node and department
        /// ids. It then walks every day, creating or updating records for vacation codes while
        /// applying approvals, locks, schedules, holidays, blocked periods and the department
        /// limit, and deletes the records returned by an updated-at query. Finally it refreshes the
        /// resume, sends alerts, reloads the grid and reports any skipped days.
        /// </summary>
        protected void ASPxButtonSave_Click(object sender, EventArgs e)
        {
            int yearAux = 0;
            int yearAux2 = 0;
            try
            {
                // IdEmployeesFromConsult is set only when an employee's calendar was loaded on
                // this page, so a save straight after a fresh GET is refused. dtUpdateAt, taken
                // next, is one second before any write of this save.
                if (string.IsNullOrEmpty(IdEmployeesFromConsult))
                {
                    ShowAlertBox("Deverá clicar em consultar primeiro!", "Warning");

                    return;
                }

                //segundos antes, para apanhar por defeito os novos que tem o updatedAt com a data novo
                var dtUpdateAt = DateTime.Now.AddSeconds(-1);

                yearAux = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

                // The year is checked against the range DateTime accepts before any date is built
                // from it.
                if (yearAux < 1 || yearAux > 9999)
                {
                    ShowAlertBox("Ano inválido. O ano deve estar entre 1 e 9999.", "Error");
                    Shared.Log.Error($"Invalid year value: {yearAux}");
                    return;
                }

                // Restricted users always save their own calendar; other users save the employee
                // focused in the selection tree.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmpVacSel = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                }
                else
                {
                    var node = SelectionTree.GetFocusedNode();
                    if (node == null)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                        return;
                    }
                    idEmpVacSel = node.Id.ToString();
                }


                // An empty id, or "0", means nothing usable is selected.
                if (string.IsNullOrEmpty(idEmpVacSel) || idEmpVacSel == "0")
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }


                // The selection tree can focus a department node. When the id matches a
                // department, the selection and grid are cleared and the save stops; an id that is
                // not a GUID ends in the outer catch.
                if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == Guid.Parse(idEmpVacSel)))
                {
                    idEmpVacSel = "";
                    ASPxGridViewScalesEdit.DataSource = new DataTable();
                    ASPxGridViewScalesEdit.DataBind();
                    SelectionTree.DdNodes.Text = "";

                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }

                // The tree selection may have changed since the calendar was loaded, so saving
                // onto a different employee than the one loaded is refused.
                if (IdEmployeesFromConsult != idEmpVacSel)
                {
                    ShowAlertBox("O funcionário selecionado não é o mesmo que está a consultar!", "Warning");
                    return;
                }


                // A year without a resume row gets one calculated first, since the steps below
                // need its id and year.
                DataTable dtEmployeeVacationsResume = TimeTrackLogic.Logic.DbMethods.GetEmployeeVacationsResumeYear(idEmpVacSel, yearAux);

                if (dtEmployeeVacationsResume.Rows.Count <= 0)
                {
                    TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmpVacSel, yearAux);
                    dtEmployeeVacationsResume = TimeTrackLogic.Logic.DbMethods.GetEmployeeVacationsResumeYear(idEmpVacSel, yearAux);
                }

                SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["total"], 0);

                // The month strings are the source of the save and use the same code-comma layout
                // that LoadGrid wrote.
                var list = new List<string>
                {
                    ASPxTextBoxMonth1Vacations.Text.ToString(),
                    ASPxTextBoxMonth2Vacations.Text.ToString(),
                    ASPxTextBoxMonth3Vacations.Text.ToString(),
                    ASPxTextBoxMonth4Vacations.Text.ToString(),
                    ASPxTextBoxMonth5Vacations.Text.ToString(),
                    ASPxTextBoxMonth6Vacations.Text.ToString(),
                    ASPxTextBoxMonth7Vacations.Text.ToString(),
                    ASPxTextBoxMonth8Vacations.Text.ToString(),
                    ASPxTextBoxMonth9Vacations.Text.ToString(),
                    ASPxTextBoxMonth10Vacations.Text.ToString(),
                    ASPxTextBoxMonth11Vacations.Text.ToString(),
                    ASPxTextBoxMonth12Vacations.Text.ToString()
                };

                //Total de férias novas
                int totalVacDays = 0;
                int lastContiguousPosition = 0;
                //Contar maior numero de férias contiguas
                for (int i = 0; i < list.Count; i++)
                {

                    for (int k = 0; k < Convert.ToInt32(list[i].Length); k++, k++)
                    {
                        var aux = list[i][k].ToString();

                        if (aux == "2" || aux == "3" || aux == "7" || aux == "9" || aux == "A") // F ou M
                        {


                            totalVacDays++;
                        }
                        else if (aux == "4" || aux == "8")
                        {
                            if (totalVacDays > 0)
                            {
                                totalVacDays++;
                            }
                        }
                        else
                        {
                            if (lastContiguousPosition < totalVacDays)
                            {
                                lastContiguousPosition = totalVacDays;
                                totalVacDays = 0;
                            }
                        }

                    }
                }


                // hasAd is set when a day falls in a blocked period. It triggers the approval
                // alerts and the "days not allowed" warning.
                bool hasAd = false;


                // The year used to build each saved date comes from the resume row (yearAux2). The
                // schedule window and the later deletion query use yearAux.
                string idVacationsResume = dtEmployeeVacationsResume.Rows[0]["idVacationsResume"].ToString();
                yearAux2 = Convert.ToInt32(dtEmployeeVacationsResume.Rows[0]["year"]);

                if (yearAux2 < 1 || yearAux2 > 9999)
                {
                    ShowAlertBox("Ano inválido na base de dados. O ano deve estar entre 1 e 9999.", "Error");
                    Shared.Log.Error($"Invalid year2 value from database: {yearAux2}");
                    return;
                }

                SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["total"], 0);
                SharedUtils.GetDouble(dtEmployeeVacationsResume.Rows[0]["older"], 0);
                Convert.ToBoolean(dtEmployeeVacationsResume.Rows[0]["olderApproved"]);

                // idResume and idResume2 collect the same new ids but are passed to different
                // alerts.
                string idResume = "";
                string idResume2 = "";

                // These are the periods in which the employee may not mark vacations; a day inside
                // one is skipped.
                var dtEmployeeNotAllowVacations = TimeTrackLogic.Logic.DbMethods.GetEmployeesNotAllowVacations(idEmpVacSel);

                string descAppovals = "";

                // changed and changed2 choose which alerts are sent at the end: changed for
                // updates still awaiting approval and for deletions, changed2 for new records.
                bool changed = false;
                bool changed2 = false;
                bool changedDay = false;

                // hasMaxLimit and noSchedule collect reasons for skipped days, which are reported
                // after the grid is reloaded.
                bool hasMaxLimit = false;
                bool noSchedule = false;

                DateTime dtStartDateLoadSchedule = new DateTime(yearAux, 1, 1);
                DateTime dtEndDateLoadSchedule = new DateTime(yearAux, 12, 31);

                DateTime dtStartDate;
                DateTime dtEndDate;

                try
                {
                    // The schedule window runs from the last day of the previous year to the end
                    // of January 1 of the next year, one day of margin on each side. For 2024 that
                    // is 2023-12-31 to the end of 2025-01-01. The MinValue/MaxValue comparisons
                    // keep the arithmetic inside the DateTime range.
                    dtStartDate = dtStartDateLoadSchedule > DateTime.MinValue.AddDays(1) ? dtStartDateLoadSchedule.AddDays(-1) : dtStartDateLoadSchedule;
                    dtEndDate = dtEndDateLoadSchedule < DateTime.MaxValue.AddDays(-1) ? dtEndDateLoadSchedule.AddDays(1).GetEndDay() : dtEndDateLoadSchedule.GetEndDay();
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    Shared.Log.Error(string.Format("DateTime overflow when calculating schedule dates. Year: {0}, StartDate: {1}, EndDate: {2}", yearAux, dtStartDateLoadSchedule, dtEndDateLoadSchedule), ex);
                    ShowAlertBox("Erro ao calcular as datas. Verifique se o ano está correto.", "Error");
                    return;
                }

                // Schedules are fetched once for the whole window, so the day loop looks each date
                // up in memory.
                Dictionary<DateTime, ScheduleDto> dicEmpSchedule = Core.GetSchedulesDictionary(Guid.Parse(idEmpVacSel), dtStartDate, dtEndDate);

                // k walks the month string and h is the day number. The for increment plus the k++
                // at the end of the body step k by two per day. Every early continue repeats k++
                // and h++ itself, because continue skips those trailing increments and the string
                // would otherwise drift from the day.
                for (int i = 0; i < list.Count; i++)
                {
                    int h = 1;
                    for (int k = 0; k < Convert.ToInt32(list[i].Length); k++)
                    {
                        bool aproveVac = false;
                        // By default a day is saved as a full day with the Oids.idVacationsDay
                        // reason. Codes 9 and A switch to the half-day reason with 0.5 days.
                        string idVacReasonsAux = Oids.idVacationsDay.ToString(); //Férias
                        double daysQuantity = 1;

                        var aux = list[i][k].ToString();

                        if (aux == "3" || aux == "9") // M
                        {
                            aproveVac = false;
                        }
                        // Code 9 appears in both checks because it is a marked half day; A is the
                        // approved half day.
                        if (aux == "A" || aux == "9") // M
                        {
                            idVacReasonsAux = "7e09f287-2864-4e59-9fe6-39569fce063f"; //Férias com 1/2 dia
                            daysQuantity = 0.5;
                        }

                        // Only vacation codes are processed: 2 and A approved, 3 and 9 marked, 7,
                        // and B to E for records shown from other approval levels. Workday,
                        // weekend, holiday and absence codes write nothing here.
                        if (aux == "2" || aux == "3" || aux == "7" || aux == "9" || aux == "A" || aux == "B" || aux == "C"|| aux == "D" || aux == "E") // F ou M
                        {
                            int mothAux = i + 1;
                            // dayAux is the length of this month in yearAux2.
                            int dayAux = DateTime.DaysInMonth(yearAux2, mothAux);

                            // Codes past the month's last day are skipped; for example, a 30th
                            // code in February never becomes a date.
                            if (h > dayAux)
                            {
                                k++;
                                h++;
                                continue;
                            }

                            DateTime data1;
                            try
                            {
                                data1 = new DateTime(yearAux2, (i + 1), h);
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                Shared.Log.Error(string.Format("DateTime overflow when creating data1. Year: {0}, Month: {1}, Day: {2}", yearAux2, i + 1, h), ex);
                                k++;
                                h++;
                                continue;
                            }

                            //Verifica se o dia está bloqueado
                            if (Database.CheckIfDayIsLocked(Guid.Parse(idEmpVacSel), data1) || idEmpVacSel == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmpVacSel), data1))
                            {
                                k++;
                                h++;
                                continue;
                            }

                            // With VacationsWithoutSchedule every day counts as scheduled and
                            // holidays are ignored. Otherwise the day needs a schedule entry
                            // flagged EmployeeHasSchedule and must not be a holiday, or it only
                            // sets noSchedule.
                            var employeeHasSchedule = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsWithoutSchedule
                                ? true
                                : (dicEmpSchedule.ContainsKey(data1.Date) && dicEmpSchedule[data1.Date].EmployeeHasSchedule);
                            bool hasHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsWithoutSchedule
                                ? false
                                : TimeTrackLogic.Logic.Core.VerifyHolidays(data1, idEmpVacSel);

                            //Não pode ser um dia sem escala
                            //Se feriado o funcionário não pode ter feriado ou assumir que não trabalhou
                            if (employeeHasSchedule && !hasHolidays)
                            {

                                //Verifica se o dia está bloqueado para marcação de férias
                                DataRow[] drNotAllow = dtEmployeeNotAllowVacations.Select(string.Format("startDate <= '{0}' AND endDate >= '{0}' ", time.track.logic.Utils.DateTimeToString(data1)));

                                //Verifica se a partir do momento que tem limite de ferias por departamento
                                DataRow[] drDepartmentMaxLimit = dtDepartmentVacations.Select(string.Format("startDate <= '{0}' AND endDate >= '{0}' ", time.track.logic.Utils.DateTimeToString(data1)));

                                // A blocked period wins over the department limit, which wins over
                                // saving. With LimitDepartmentVacations 3 and three department
                                // records covering the day, the day is skipped and hasMaxLimit is
                                // set; a limit of zero disables the check.
                                if (drNotAllow.Length > 0)
                                {
                                    hasAd = true;
                                }
                                else if (TimeTrackLogic.Logic.Parameters.ParametersDto.LimitDepartmentVacations > 0 && drDepartmentMaxLimit.Length >= TimeTrackLogic.Logic.Parameters.ParametersDto.LimitDepartmentVacations)
                                {
                                    hasMaxLimit = true;
                                }
                                else
                                {

                                    // tempapp is the approval state written to the record;
                                    // aproveVac is the state passed to CheckTrackingRequests.
                                    bool tempapp = false;

                                    //Verificar se ja existe um registo na BD relacionado a essa data para atualizar
                                    string vacationAux = "-1";
                                    //busca todos independente de estar aprovado ou não (mesmo aprovados por baixo) - pois pode ter mexido no tipo de férias
                                    var dtEmpVacationsData1 = TimeTrackLogic.Logic.DbMethods.GetEmployeeVacationFromDateWithNotApproved(idEmpVacSel, data1);
                                    // An existing record for the date, approved or not, is updated
                                    // in place rather than a second one being added.
                                    if (dtEmpVacationsData1 != null && dtEmpVacationsData1.Rows.Count > 0)
                                    {
                                        vacationAux = dtEmpVacationsData1.Rows[0]["idVacations"].ToString();
                                        // Codes B to E stand for records handled at other approval
                                        // levels. Apart from updatedAt, those records are left
                                        // untouched.
                                        if (aux == "B" || aux == "C" || aux == "D" || aux == "E")
                                        {
                                            TimeTrackLogic.Logic.DbMethods.updateVacationsUpdatedAt(vacationAux);
                                        }
                                        else
                                        {
                                            // A record that is already approved stays approved
                                            // whatever code came back. An unapproved record with
                                            // code 2 or A is being approved by the current user,
                                            // so its date is listed for the alerts and the
                                            // approval chain decides whether the approval becomes
                                            // final.
                                            var wasApp = Convert.ToBoolean(dtEmpVacationsData1.Rows[0]["approved"]);
                                            if (wasApp)
                                            {
                                                tempapp = true;
                                            }
                                            else if (aux == "2" || aux == "A")
                                            {
                                                descAppovals = descAppovals + data1.ToString("yyyy-MM-dd") + ";";

                                                // CheckApprovedOrNot receives the record id, the
                                                // current employee as approver, the owner and the
                                                // user's AutomaticApproval. Its result becomes both
                                                // the stored approval state and the state reported
                                                // to tracking.
                                                tempapp = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("vacations", vacationAux, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel,
                                                    TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                                                aproveVac = tempapp;

                                                // A result of -2 means this user already approved
                                                // the record and it still awaits other approvals.
                                                // The save stops here with a warning: earlier days
                                                // stay written, and the deletion pass, resume
                                                // refresh and alerts do not run.
                                                if (TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("vacations", vacationAux, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, tempapp, true) == -2)
                                                {
                                                    ShowAlertBox(Resources.Localization.Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning");
                                                    return;
                                                }
                                            }

                                            // Approved by this user but not yet final: the user is
                                            // told, updatedAt is bumped, and changed is set so
                                            // approver alerts go out.
                                            if (!tempapp) 
                                            { 
                                                if (aux == "2" || aux == "A")
                                                {
                                                    ShowAlertBox(Resources.Localization.Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");
                                                    TimeTrackLogic.Logic.DbMethods.updateVacationsUpdatedAt(vacationAux);
                                                    changed = true;
                                                }
                                            }


                                            // Audit texts are built in four languages from one
                                            // resource key, using the selected node text and the
                                            // date.
                                            var aux1 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            var aux2 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            var aux3 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));
                                            var aux4 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd HH:mm:ss"));

                                            // Updates are audited with this event id and new
                                            // records with the one used further below.
                                            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", aux1, aux2, aux3, aux4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                                            // The stored range ends one minute before midnight, so
                                            // 2024-03-05 00:00 ends at 2024-03-05 23:59. Near
                                            // DateTime.MaxValue the end is set to 23:59:59 of the
                                            // same day instead.
                                            DateTime data2;
                                            try
                                            {
                                                if (data1 < DateTime.MaxValue.AddDays(-1))
                                                {
                                                    data2 = data1.AddDays(1).AddMinutes(-1);
                                                }
                                                else
                                                {
                                                    // data1 is near MaxValue, set to end of day instead
                                                    data2 = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                                }
                                            }
                                            catch (ArgumentOutOfRangeException ex)
                                            {
                                                Shared.Log.Error(string.Format("DateTime overflow when calculating endDateVacation. data1: {0}", data1), ex);
                                                data2 = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                            }

                                            // Rewrites dates, quantity, approval state and reason,
                                            // so switching a day between full and half day is
                                            // saved here.
                                            TimeTrackLogic.Logic.DbMethods.updateVacations(vacationAux, data1, data2, daysQuantity, " ", tempapp, idVacReasonsAux);

                                            // When superior approval is required and the record
                                            // ends up approved by a user with admin approval, it
                                            // is also marked as approved by admin.
                                            if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior && tempapp && TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                                            {
                                                TimeTrackLogic.Logic.DbMethods.updateVacationsApprovedAdmin(vacationAux, "", true);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // For a new record, adminApproval is true unless superior
                                        // approval is required; in that case the user's
                                        // AdminApprovalBool decides.
                                        bool adminApproval = true;
                                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                                        {
                                            adminApproval = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;
                                        }

                                        bool createApproval = false;

                                        // Only codes 2 and A consult the approval chain. New marks
                                        // with 3, 9 or 7 are stored unapproved, and
                                        // AddOrUpdateApprovals is called with createApproval
                                        // false.
                                        if (aux == "2" || aux == "A")
                                        {
                                            tempapp = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("vacations", "-1", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel,
                                                 TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                                            aproveVac = tempapp;

                                            createApproval = true;
                                        }

                                        // Every new day is listed in descAppovals, which the
                                        // alerts receive as their list of dates.
                                        descAppovals = descAppovals + data1.ToString("yyyy-MM-dd") + ";";

                                        var aux1 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                        var aux2 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                        var aux3 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));
                                        var aux4 = string.Format(time.track.logic.Shared.Rm_GetString("VacationForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, data1.ToString("yyyy-MM-dd"));

                                        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", aux1, aux2, aux3, aux4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                                        DateTime data2;
                                        try
                                        {
                                            if (data1 < DateTime.MaxValue.AddDays(-1))
                                            {
                                                data2 = data1.AddDays(1).AddMinutes(-1);
                                            }
                                            else
                                            {
                                                // data1 is near MaxValue, set to end of day instead
                                                data2 = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                            }
                                        }
                                        catch (ArgumentOutOfRangeException ex)
                                        {
                                            Shared.Log.Error(string.Format("DateTime overflow when calculating endDateVacation. data1: {0}", data1), ex);
                                            data2 = data1.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                        }
                                        // addEmployeeVacations returns the new record's id through
                                        // vacationAux. That id is then used for the approval
                                        // entry, the id lists and the tracking request.
                                        TimeTrackLogic.Logic.DbMethods.addEmployeeVacations(idEmpVacSel, data1, data2, daysQuantity, " ", tempapp, idVacReasonsAux, ref vacationAux, adminApproval);

                                        TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("vacations", vacationAux, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmpVacSel, tempapp, createApproval);


                                        // New ids are gathered, ';'-separated, in idResume for the
                                        // approval alerts and in idResume2 for the unmark alerts.
                                        changed2 = true;
                                        if (idResume != "")
                                        {
                                            idResume += ";";
                                        }
                                        idResume += vacationAux;
                                        if (idResume2 != "")
                                        {
                                            idResume2 += ";";
                                        }
                                        idResume2 += vacationAux;
                                    }

                                    if (!changedDay)
                                    {
                                        // Tracking requests are checked for each saved or updated
                                        // day, using the approval state reached for it.
                                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(vacationAux, "vacations", idEmpVacSel, aproveVac, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                                    }



                                }
                            }
                            else
                            {
                                // Unscheduled days and holidays are skipped and reported with a
                                // single warning after the reload.
                                noSchedule = true;
                            }
                        }

                        k++;
                        h++;
                    }

                }

                // The deletion pass collects deleted dates in lastDay and deleted ids in idResume3
                // for the alerts.
                bool descDelVac = false;
                string lastDay = "";
                string idResume3 = "";

                // The query is cut off at dtUpdateAt, taken one second before the first write of
                // this save. Each record it returns is deleted below unless its day is locked or
                // the user may not remove it.
                var dtEmpVacations2 = TimeTrackLogic.Logic.DbMethods.GetEmployeeAllVacationsYearByUpdatedAt(idEmpVacSel, yearAux, dtUpdateAt);
                for (int i = 0; i < dtEmpVacations2.Rows.Count; i++)
                {
                    var data3 = Convert.ToDateTime(dtEmpVacations2.Rows[i]["startDate"]);

                    // The same locking rules as in the write loop apply: a locked day, or a day
                    // locked to employees when users edit their own calendar, keeps its record.
                    if (!Database.CheckIfDayIsLocked(Guid.Parse(idEmpVacSel), data3))
                    {
                        if(idEmpVacSel != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() || !Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmpVacSel), data3))
                        {
                            //Remove os dias que objetivamente o funcionário mudou e que estão anteriores ao atual (já passdos)
                            //Isto serve apenas para remover os feitos por engano
                            //Isto é, por exemplo se um funcionário colocou de manhã mas sem querer e depois de tarde mudou para meio dia
                            //Se tiverem anteriores mantem-se
                            var approved = Convert.ToBoolean(dtEmpVacations2.Rows[i]["approved"]);
                            var approvedBySuperior = Convert.ToBoolean(dtEmpVacations2.Rows[i]["approvedBySuperior"]);
                            //Não querem que o funcionário, não seja administrador, anule férias aprovadas!!!!!

                            bool changeAux = true;
                            // A user limited to their own data cannot remove a past record that is
                            // approved and approved by a superior. The record stays, and a warning
                            // is shown for each such record.
                            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                                && data3 < DateTime.Now && approved && approvedBySuperior)
                            {
                                changeAux = false;
                                ShowAlertBox(Resources.Localization.Resx.YouCanNotDeleteVacationsBeforeTodayThatHaveAlreadyBeenApproved, "Warning");
                            }


                            if (changeAux)
                            {
                                // changedDay records that at least one deletion happened in this
                                // save.
                                changedDay = true;

                                var aux1 = string.Format(time.track.logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "PT"), SelectionTree.DdNodes.Text, data3.ToString("yyyy-MM-dd HH:mm:ss"));
                                var aux2 = string.Format(time.track.logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "EN"), SelectionTree.DdNodes.Text, data3.ToString("yyyy-MM-dd HH:mm:ss"));
                                var aux3 = string.Format(time.track.logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "FR"), SelectionTree.DdNodes.Text, data3.ToString("yyyy-MM-dd HH:mm:ss"));
                                var aux4 = string.Format(time.track.logic.Shared.Rm_GetString("EliminatedHolidaysForTheOfficial0WithDate1", "ES"), SelectionTree.DdNodes.Text, data3.ToString("yyyy-MM-dd HH:mm:ss"));

                                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", aux1, aux2, aux3, aux4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                                string idDel = dtEmpVacations2.Rows[i]["idVacations"].ToString();

                                changed = true;

                                descDelVac = true;

                                // Deleted dates are joined with ";" into lastDay, and their ids
                                // are joined with ";" into idResume3.
                                lastDay += Convert.ToDateTime(dtEmpVacations2.Rows[i]["startDate"]).ToString("yyyy-MM-dd") + ";";
                                if (idResume3 != "")
                                    idResume3 += ";";
                                idResume3 += idDel;
                                TimeTrackLogic.Logic.DbMethods.delEmployeeVacations(idEmpVacSel, idDel);
                                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idDel, "vacations", idEmpVacSel, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                                
                            }
                        }
                    }
                }

                //Refresh
                TimeTrackLogic.Logic.Core.RefreshVacationsResume(idEmpVacSel, yearAux2, ASPxMemoNotes.Text);

                // Alert choice: a restricted user's changes notify approvers with the deleted ids.
                // For other users, new records or blocked days send approval alerts with the new
                // ids, and other changes send the same pair a restricted user gets. Deletions also
                // send unmark alerts. Every alert links back to this page with the employee and
                // year.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    //Notificar quem aprova o registo
                    if (changed)
                    {
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeEmployeesVacationsFaults.ToString(), DateTime.Now, "", "", "", "", "", idResume3, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux, descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeMarkVacations.ToString(), DateTime.Now, "", "", "", "", "", idResume3, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux, descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                    }
                }
                else if (hasAd || changed2)
                {
                    //estão sem as identificações os lembretes e quem aprova as ferias a independente do nivel
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeApprovedRejectedInfo.ToString(), DateTime.Now, "", "", "", "", "", idResume, Resources.Localization.Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                                descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);

                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeApproveVacations.ToString(), DateTime.Now, "", "", "", "", "", idResume, Resources.Localization.Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                        descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                }
                else if (changed)
                {
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeEmployeesVacationsFaults.ToString(), DateTime.Now, "", "", "", "", "", idResume3, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                      descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeMarkVacations.ToString(), DateTime.Now, "", "", "", "", "", idResume3, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                      descAppovals, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                }


               

                // Unmark alerts carry the deleted dates and, as their descriptive list, the ids of
                // records created in this save.
                if (descDelVac)
                {
                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeUnmarkVacations.ToString(), DateTime.Now, "", "", "", "", "", lastDay, Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                                idResume2, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);

                    TimeTrackLogic.Logic.Core.needToSendAlert(idEmpVacSel, Oids.idAlertsTypeApproveVacations.ToString(), DateTime.Now, "", "", "", "", "", lastDay, Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmpVacSel + "&year=" + yearAux,
                        idResume2, TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
                }


                // Reloading rebuilds the grid from the database, so the user sees what was
                // actually stored, skipped days included.
                LoadGridData();

                if (hasAd)
                {
                    ShowAlertBox(Resources.Localization.Resx.VactionsDaysNotAllowed, "Warning");
                }

                if (noSchedule)
                    ShowAlertBox(Resources.Localization.Resx.ThereAreVacationDaysThatWereNotSavedBecauseTheyHaveNotAssociatedSchedule, "Warning");

                if (hasMaxLimit)
                    ShowAlertBox(Resources.Localization.Resx.VacationsMarkLimitDepartmentVacations, "Warning");

                // The success message is shown even when some days were skipped; the warnings
                // above say which kinds were skipped.
                ShowAlertBox(Resources.Localization.Resx.SuccessfullySavedVacations, "Success");

            }
            catch (ArgumentOutOfRangeException ex)
            {
                Shared.Log.Error(string.Format("DateTime overflow error saving vacations. Year: {0}, Year2: {1}, IdEmployee: {2}. Error: {3}", yearAux, yearAux2, idEmpVacSel, ex.Message), ex);
                ShowAlertBox("Erro ao guardar férias: Data inválida. Verifique se o ano e as datas estão corretos.", "Error");
            }
            catch (Exception ex)
            {
                Shared.Log.Error(string.Format("Error save vactions: {0}. Year: {1}, Year2: {2}, IdEmployee: {3}", ex.Message, yearAux, yearAux2, idEmpVacSel), ex);
                ShowAlertBox("Erro ao guardar férias: " + ex.Message, "Error");
            }

        }


        /// <summary>
        /// Exports the grid to PDF when it has rows, with localized footer texts and the page title
        /// as a bold Arial header; otherwise an info message is shown. Cell colors in the PDF come
        /// from ASPxGridViewExporter1_RenderBrick.
        /// </summary>
        protected void ImageButtonPDF_Click(object sender, ImageClickEventArgs e)
        {
            if (ASPxGridViewScalesEdit.VisibleRowCount != 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ASPxGridViewExporter1.PageFooter.Center = PreviewLocalizer.GetString(PreviewStringId.PageFooter_Center_CreateInfo);
                    ASPxGridViewExporter1.PageFooter.Right = PreviewLocalizer.GetString(PreviewStringId.PageFooter_Right_Date);
                    ASPxGridViewExporter1.PageFooter.Font.Name = "Arial";

                    ASPxGridViewExporter1.PageHeader.Center = PageHeaderLabel.Text;
                    ASPxGridViewExporter1.PageHeader.Font.Size = System.Web.UI.WebControls.FontUnit.Point(14);
                    ASPxGridViewExporter1.PageHeader.Font.Bold = true;
                    ASPxGridViewExporter1.PageHeader.Font.Name = "Arial";
                }
                ASPxGridViewExporter1.WritePdfToResponse("GridExport");
            }
            else
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Info");

        }

        /// <summary>
        /// Sends a byte array as a PDF named after the localized "Vacations" text; type becomes the
        /// Content-Disposition type, such as inline or attachment. Response.End raises
        /// ThreadAbortException, which is caught so the request ends quietly after CompleteRequest.
        /// </summary>
        public void WriteResponse(System.Web.HttpResponse response, byte[] filearray, string type)
        {
            response.ClearContent();
            response.Buffer = true;
            response.Cache.SetCacheability(HttpCacheability.Private);
            response.ContentType = "application/pdf";
            ContentDisposition contentDisposition = new ContentDisposition();
            contentDisposition.FileName = Resources.Localization.Resx.Vacations + ".pdf";
            contentDisposition.DispositionType = type;
            response.AddHeader("Content-Disposition", contentDisposition.ToString());
            response.BinaryWrite(filearray);
            HttpContext.Current.ApplicationInstance.CompleteRequest();
            try
            {
                response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                /* Added to continue without exception on Response.End */
            }
        }

        /// <summary>
        /// Builds an export table from dtMes with a localized month header and the day numbers 1 to
        /// 31 as headers, copies each stored cell text, and passes the table to DownloadExcelFile.
        /// Nothing happens when no month table is loaded, and errors are only logged.
        /// </summary>
        protected void ImageButtonXLS_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                if (dtMes != null && dtMes.Rows.Count > 0)
                {
                    DataTable dt = new DataTable();

                    dt.Columns.Add(Resources.Localization.Resx.Month, typeof(string));
                    dt.Columns.Add("1", typeof(string));
                    dt.Columns.Add("2", typeof(string));
                    dt.Columns.Add("3", typeof(string));
                    dt.Columns.Add("4", typeof(string));
                    dt.Columns.Add("5", typeof(string));
                    dt.Columns.Add("6", typeof(string));
                    dt.Columns.Add("7", typeof(string));
                    dt.Columns.Add("8", typeof(string));
                    dt.Columns.Add("9", typeof(string));
                    dt.Columns.Add("10", typeof(string));
                    dt.Columns.Add("11", typeof(string));
                    dt.Columns.Add("12", typeof(string));
                    dt.Columns.Add("13", typeof(string));
                    dt.Columns.Add("14", typeof(string));
                    dt.Columns.Add("15", typeof(string));
                    dt.Columns.Add("16", typeof(string));
                    dt.Columns.Add("17", typeof(string));
                    dt.Columns.Add("18", typeof(string));
                    dt.Columns.Add("19", typeof(string));
                    dt.Columns.Add("20", typeof(string));
                    dt.Columns.Add("21", typeof(string));
                    dt.Columns.Add("22", typeof(string));
                    dt.Columns.Add("23", typeof(string));
                    dt.Columns.Add("24", typeof(string));
                    dt.Columns.Add("25", typeof(string));
                    dt.Columns.Add("26", typeof(string));
                    dt.Columns.Add("27", typeof(string));
                    dt.Columns.Add("28", typeof(string));
                    dt.Columns.Add("29", typeof(string));
                    dt.Columns.Add("30", typeof(string));
                    dt.Columns.Add("31", typeof(string));

                    for (int i = 0; i < dtMes.Rows.Count; i++)
                    {
                        dt.Rows.Add(
                            dtMes.Rows[i]["name"].ToString(),
                            dtMes.Rows[i]["day1"].ToString(),
                            dtMes.Rows[i]["day2"].ToString(),
                            dtMes.Rows[i]["day3"].ToString(),
                            dtMes.Rows[i]["day4"].ToString(),
                            dtMes.Rows[i]["day5"].ToString(),
                            dtMes.Rows[i]["day6"].ToString(),
                            dtMes.Rows[i]["day7"].ToString(),
                            dtMes.Rows[i]["day8"].ToString(),
                            dtMes.Rows[i]["day9"].ToString(),
                            dtMes.Rows[i]["day10"].ToString(),
                            dtMes.Rows[i]["day11"].ToString(),
                            dtMes.Rows[i]["day12"].ToString(),
                            dtMes.Rows[i]["day13"].ToString(),
                            dtMes.Rows[i]["day14"].ToString(),
                            dtMes.Rows[i]["day15"].ToString(),
                            dtMes.Rows[i]["day16"].ToString(),
                            dtMes.Rows[i]["day17"].ToString(),
                            dtMes.Rows[i]["day18"].ToString(),
                            dtMes.Rows[i]["day19"].ToString(),
                            dtMes.Rows[i]["day20"].ToString(),
                            dtMes.Rows[i]["day21"].ToString(),
                            dtMes.Rows[i]["day22"].ToString(),
                            dtMes.Rows[i]["day23"].ToString(),
                            dtMes.Rows[i]["day24"].ToString(),
                            dtMes.Rows[i]["day25"].ToString(),
                            dtMes.Rows[i]["day26"].ToString(),
                            dtMes.Rows[i]["day27"].ToString(),
                            dtMes.Rows[i]["day28"].ToString(),
                            dtMes.Rows[i]["day29"].ToString(),
                            dtMes.Rows[i]["day30"].ToString(),
                            dtMes.Rows[i]["day31"].ToString());

                    }

                    DownloadExcelFile(Resources.Localization.Resx.Vacations, dt);
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }

        protected void ASPxComboBoxDep_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the base calendar: one row per month with the localized weekday for each day,
        /// month code strings, and per-day CanInteract flags. For users not limited to their own
        /// data and without automatic approval, it also rebuilds the action list. It runs first in
        /// LoadGridData because the painters overwrite the strings it writes.
        /// </summary>
        private void LoadGrid()
        {
            if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
            {
                ASPxButtonMarkVacations.Visible = false;
                ASPxButtonMarkHalfVacations.Visible = false;
                ASPxButtonUnMarkVacations.Visible = false;
                ASPxButtonApproveVacations.Visible = false;
                divFM2.Visible = false;
                divFM2Text.Visible = false;
                divFA2.Visible = false;
                divFA2Text.Visible = false;
                divFP2.Visible = false;
                divFP2Text.Visible = false;

                // When such a user consults their own calendar, Nivel is 0 and no approve action
                // is offered. For anyone else it is 1 and approve depends on the function.
                if (idEmpVacSel == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString())
                {
                    ASPxTextBoxNivel.Text = "0";
                    ASPxComboBoxAction.Items.Clear();
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b170")) // Marcar férias - MARK_VACATIONS 
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHolidays, 3);  //Vacations
                        ASPxButtonMarkVacations.Visible = true;

                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                        {
                            ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHalfDayHolidays, 9);
                            ASPxButtonMarkHalfVacations.Visible = true;

                            divFM2.Visible = true;
                            divFM2Text.Visible = true;
                            divFA2.Visible = true;
                            divFA2Text.Visible = true;
                            divFP2.Visible = true;
                            divFP2Text.Visible = true;
                        }
                    }
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b171") && TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations) // Desmarcar férias - UNMARK_VACATIONS
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.Deselect, 1);
                        ASPxButtonUnMarkVacations.Visible = true;
                    }

                    ASPxComboBoxAction.SelectedIndex = -1;

                }
                else
                {
                    ASPxTextBoxNivel.Text = "1";
                    ASPxComboBoxAction.Items.Clear();
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b170")) // Marcar férias - MARK_VACATIONS 
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHolidays, 3);  //Vacations
                        ASPxButtonMarkVacations.Visible = true;

                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHalfDayVacations)
                        {
                            ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.MarkHalfDayHolidays, 9);
                            ASPxButtonMarkHalfVacations.Visible = true;

                            divFM2.Visible = true;
                            divFM2Text.Visible = true;
                            divFA2.Visible = true;
                            divFA2Text.Visible = true;
                            divFP2.Visible = true;
                            divFP2Text.Visible = true;
                        }
                    }
                    if (TimeTrackLogic.Logic.FunctionExists("6ed1555a-481d-41e7-aee1-a5eea3c4b171") && TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUnmarkVacations) // Desmarcar férias - UNMARK_VACATIONS
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.Deselect, 1);
                        ASPxButtonUnMarkVacations.Visible = true;
                    }
                    if (TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalApproveVacationsAdmin)) // Aprovar férias - VACATIONS_ADMIN_APPROVE
                    {
                        ASPxComboBoxAction.Items.Add(Resources.Localization.Resx.ApproveVacation, 2);
                        ASPxButtonApproveVacations.Visible = true;
                    }

                    ASPxComboBoxAction.SelectedIndex = -1;
                }
            }

            DataTable dt = new DataTable();

            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("day1", typeof(string));
            dt.Columns.Add("day2", typeof(string));
            dt.Columns.Add("day3", typeof(string));
            dt.Columns.Add("day4", typeof(string));
            dt.Columns.Add("day5", typeof(string));
            dt.Columns.Add("day6", typeof(string));
            dt.Columns.Add("day7", typeof(string));
            dt.Columns.Add("day8", typeof(string));
            dt.Columns.Add("day9", typeof(string));
            dt.Columns.Add("day10", typeof(string));
            dt.Columns.Add("day11", typeof(string));
            dt.Columns.Add("day12", typeof(string));
            dt.Columns.Add("day13", typeof(string));
            dt.Columns.Add("day14", typeof(string));
            dt.Columns.Add("day15", typeof(string));
            dt.Columns.Add("day16", typeof(string));
            dt.Columns.Add("day17", typeof(string));
            dt.Columns.Add("day18", typeof(string));
            dt.Columns.Add("day19", typeof(string));
            dt.Columns.Add("day20", typeof(string));
            dt.Columns.Add("day21", typeof(string));
            dt.Columns.Add("day22", typeof(string));
            dt.Columns.Add("day23", typeof(string));
            dt.Columns.Add("day24", typeof(string));
            dt.Columns.Add("day25", typeof(string));
            dt.Columns.Add("day26", typeof(string));
            dt.Columns.Add("day27", typeof(string));
            dt.Columns.Add("day28", typeof(string));
            dt.Columns.Add("day29", typeof(string));
            dt.Columns.Add("day30", typeof(string));
            dt.Columns.Add("day31", typeof(string));

            List<string> result = new List<string>();
            List<string> result2 = new List<string>();
            List<string> result3 = new List<string>();

            // Without a selected year the method stops after the action setup, leaving the month
            // strings and dtMes as they were.
            if (ASPxComboBoxYear.SelectedItem == null)
                return;

            DateTime aux3;

            // An unparsable year falls back to the current year.
            int yearAux = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
            string banloadVacations = "0";

            for (int i = 0; i < 12; i++)
            {
                string addVac = "";
                string addVac2 = "";
                aux3 = new DateTime(yearAux, (i + 1), 1);
                int numberDaysInMonth = DateTime.DaysInMonth(aux3.Year, aux3.Month);

                result.Add(ObtemMes(aux3.Month));
                for (int j = 0; j < numberDaysInMonth; j++)
                {
                    aux3 = new DateTime(yearAux, (i + 1), j + 1);

                    result.Add(ObtemDiaSemana(aux3.DayOfWeek.ToString()));
                    var hasHolidays = TimeTrackLogic.Logic.Core.VerifyHolidays(aux3, idEmpVacSel);

                    // For restricted users, days before now get CanInteract 0 unless
                    // AllowEmployeesChangeBackVacations is on. Every other day, and every day for
                    // other users, gets 1. The same branch sets the
                    // DontAllowCancelApprovedVacations flag from its parameter; for other users
                    // the flag stays "0".
                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        banloadVacations = TimeTrackLogic.Logic.Parameters.ParametersDto.DontAllowCancelApprovedVacations ? "1" : "0";

                        if (!TimeTrackLogic.Logic.Parameters.ParametersDto.AllowEmployeesChangeBackVacations && aux3 < DateTime.Now)
                        {
                            addVac2 += "0,";
                        }
                        else
                        {
                            addVac2 += "1,";
                        }
                    }
                    else
                    {
                        addVac2 += "1,";
                    }

                    // Holidays take precedence over weekends, so a holiday on a Saturday gets 8,
                    // and all remaining days get 1. VerifyHolidays is called once per day of the
                    // year.
                    if (hasHolidays)
                    {
                        addVac += "8,";
                    }
                    else if (ObtemDiaSemana(aux3.DayOfWeek.ToString()).Equals(Resources.Localization.Resx.Saturday3) || ObtemDiaSemana(aux3.DayOfWeek.ToString()).Equals(Resources.Localization.Resx.Sunday3))
                    {
                        addVac += "4,";
                    }
                    else
                    {
                        addVac += "1,";
                    }
                }

                dt.Rows.Add(result.ToArray());
                result.Clear();
                result2.Add(addVac);
                result3.Add(addVac2);
            }

            // Each month string has a comma after every day; for example, a 28-day February holds
            // 28 codes and 28 commas.
            ASPxTextBoxMonth1Vacations.Text = result2[0];
            ASPxTextBoxMonth2Vacations.Text = result2[1];
            ASPxTextBoxMonth3Vacations.Text = result2[2];
            ASPxTextBoxMonth4Vacations.Text = result2[3];
            ASPxTextBoxMonth5Vacations.Text = result2[4];
            ASPxTextBoxMonth6Vacations.Text = result2[5];
            ASPxTextBoxMonth7Vacations.Text = result2[6];
            ASPxTextBoxMonth8Vacations.Text = result2[7];
            ASPxTextBoxMonth9Vacations.Text = result2[8];
            ASPxTextBoxMonth10Vacations.Text = result2[9];
            ASPxTextBoxMonth11Vacations.Text = result2[10];
            ASPxTextBoxMonth12Vacations.Text = result2[11];

            // The CanInteract strings use the same day layout as the code strings.
            ASPxTextBoxMonth1CanInteract.Text = result3[0];
            ASPxTextBoxMonth2CanInteract.Text = result3[1];
            ASPxTextBoxMonth3CanInteract.Text = result3[2];
            ASPxTextBoxMonth4CanInteract.Text = result3[3];
            ASPxTextBoxMonth5CanInteract.Text = result3[4];
            ASPxTextBoxMonth6CanInteract.Text = result3[5];
            ASPxTextBoxMonth7CanInteract.Text = result3[6];
            ASPxTextBoxMonth8CanInteract.Text = result3[7];
            ASPxTextBoxMonth9CanInteract.Text = result3[8];
            ASPxTextBoxMonth10CanInteract.Text = result3[9];
            ASPxTextBoxMonth11CanInteract.Text = result3[10];
            ASPxTextBoxMonth12CanInteract.Text = result3[11];

            ASPxTextBoxDontAllowCancelApprovedVacations.Text = banloadVacations;

            // dtMes now holds only weekday names. LoadVacAndAbsToGrid replaces it with the painted
            // table later in the same load.
            dtMes = dt;

            ASPxGridViewScalesEdit.DataSource = dt;
            ASPxGridViewScalesEdit.DataBind();
        }


        /// <summary>
        /// Returns true when val parses as a double under the given number styles and the current
        /// culture.
        /// </summary>
        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Double result;
            return Double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// Styles each grid cell from the text built in LoadVacAndAbsToGrid and strips the hover
        /// markers before display. Colors are applied in sequence and later matches overwrite
        /// earlier ones: " F" matches every code starting with F, " FM" also matches FM2, and " FA"
        /// also matches FA2. For example, "&lt;day&gt; FM2" first gets holiday colors, then index
        /// 5, then index 11.
        /// </summary>
        protected void ASPxGridViewScalesEdit_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
        {
            var valor = e.CellValue.ToString();


            // VisibleIndex is the row's index, so a width of 50 is set on the cells of the first
            // visible row.
            if (e.VisibleIndex == 0)
            {
                e.Cell.Width = 50;
            }


            // Weekday cells whose text is exactly the localized Saturday or Sunday take the
            // weekend colors from the parameters.
            if (valor.Equals(Resources.Localization.Resx.Saturday3) || valor.Equals(Resources.Localization.Resx.Sunday3))
            {
                e.Cell.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor);
                e.Cell.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor);
            }
            if (valor.Contains(" F"))
            {
                e.Cell.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor);
                e.Cell.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor);
            }

            
            // FPA2, FPA, FP2 and FP each get their own color index, checked from most to least
            // specific. FPA is displayed as FP, so FPA2 reads as FP2.
            if (valor.Contains(" FPA2"))
            {
                e.Cell.BackColor = GetColorFromIndex(16);
                valor = valor.Replace("FPA", "FP");
            }
            else if (valor.Contains(" FPA"))
            {
                e.Cell.BackColor = GetColorFromIndex(15);
                valor = valor.Replace("FPA", "FP");
            }
            else if (valor.Contains(" FP2"))
            {
                e.Cell.BackColor = GetColorFromIndex(14);
            }
            else if (valor.Contains(" FP"))
            {
                e.Cell.BackColor = GetColorFromIndex(13);
            }
            if (valor.Contains(" FA") || valor.Contains(" FA2"))
            {
                e.Cell.BackColor = GetColorFromIndex(2);
            }
            if (valor.Contains(" FM"))
            {
                e.Cell.BackColor = GetColorFromIndex(5);
            }
            if (valor.Contains(" FM2"))
            {
                e.Cell.BackColor = GetColorFromIndex(11);
            }
            if (valor.IndexOf(" J") > -1)
            {
                e.Cell.BackColor = GetColorFromIndex(1);
            }
            if (valor.Contains(" FO"))
            {
                e.Cell.BackColor = GetColorFromIndex(10);
            }
            if (valor.Contains(" I"))
            {
                e.Cell.BackColor = GetColorFromIndex(7);
            }
            if (valor.Contains(" DS"))
            {
                e.Cell.BackColor = GetColorFromIndex(1);
            }

            // For approver names, the date between the ? markers is the key into dicNameApprovals.
            // With popups on, the JavaScript-encoded names show on mouseover through ShowAlertBox.
            // The marker from ?N to the closing ? is then removed and the text trimmed, so "<day>
            // FPA ?N2024-03-05?" displays as "<day> FP".
            if (valor.Contains(" ?N"))
            {
                string date = valor.Split(new char[] { '?', '?' })[1];
                date = date.Replace("N", "");

                if (dicNameApprovals.ContainsKey(date))
                {
                    if (ASPxCheckBoxShowPopups.Checked)
                    {
                        e.Cell.Attributes.Add("onmouseover", "ShowAlertBox(\"" + HttpUtility.JavaScriptStringEncode(dicNameApprovals[date]) + "\", \"info\"); ");
                    }  
                }

                int x1 = valor.IndexOf("?N");
                if (x1 > 0)
                {
                    int x2 = valor.IndexOf("?", x1 + 1);

                    valor = valor.Remove(x1, x2 - x1 + 1).Trim();
                }
            }
            // Department conflicts follow the same pattern with #C markers and conflictList. A
            // conflicting day also gets a 2-pixel red border whether or not popups are on.
            if (valor.Contains(" #C"))
            {
                string date = valor.Split(new char[] { '#', '#' })[1];
                date = date.Replace("C", "");

                if (conflictList.ContainsKey(date))
                {
                    if (ASPxCheckBoxShowPopups.Checked)
                    {
                        e.Cell.Attributes.Add("onmouseover", "ShowAlertBox(\"" + HttpUtility.JavaScriptStringEncode(conflictList[date]) + "\", \"info\"); ");
                    }
                    e.Cell.BorderColor = Color.Red;
                    e.Cell.BorderWidth = 2;
                }

                int i = valor.IndexOf("#C");
                if (i > 0)
                {
                    int j = valor.IndexOf("#", i + 1);

                    valor = valor.Remove(i, j - i + 1).Trim();
                }
            }

            // For absences, the ZZ placeholder becomes the absence's abbreviation, or its code
            // when the abbreviation is empty. The cell takes the absence's back and text colors
            // from its row, and without a matching row ZZ becomes empty.
            if(valor.Contains(" !Z"))
            {
                string date = valor.Split(new char[] { '!', '!' })[1];
                date = date.Replace("Z", "");

                string aux = "";

                if (absencesList.ContainsKey(date))
                {
                    var dr = absencesList[date];

                    if (dr != null)
                    {
                        if (string.IsNullOrEmpty(dr["abbreviation"].ToString()))
                        {
                            aux = dr["code"].ToString();
                        }
                        else
                        {
                            aux = dr["abbreviation"].ToString();
                        }

                        e.Cell.BackColor = ColorTranslator.FromHtml(dr["backColor"].ToString());
                        e.Cell.ForeColor = ColorTranslator.FromHtml(dr["textColor"].ToString());
                    }
                }

                var i = valor.IndexOf("!Z");
                if (i > 0)
                {
                    var j = valor.IndexOf("!", i + 1);

                    valor = valor.Remove(i, j - i + 1).Trim();
                }

                valor = valor.Replace("ZZ", aux);
            }

          
            // The cleaned text replaces the cell content. Each click calls setBKColorByName with
            // the row index, the column index and accao.
            e.Cell.Text = valor;
            int a = accao;
            e.Cell.Attributes.Add("onclick", "setBKColorByName(" + e.VisibleIndex + "," + e.DataColumn.Index + "," + a + ");");
        }
        /// <summary>
        /// Fixed palette for cell states, shared by the grid renderer and the PDF export; any index
        /// outside 0 to 16 gives DarkCyan.
        /// </summary>
        public static Color GetColorFromIndex(int pIndex)
        {
            Color rgbColor = Color.FromKnownColor(System.Drawing.KnownColor.DarkCyan);

            switch (pIndex)
            {
                case 0: rgbColor = System.Drawing.Color.FromArgb(229, 119, 151); break;
                case 1: rgbColor = System.Drawing.Color.FromArgb(124, 146, 202); break;
                case 2: rgbColor = System.Drawing.Color.FromArgb(147, 201, 73); break;
                case 3: rgbColor = System.Drawing.Color.FromArgb(234, 132, 62); break;
                case 4: rgbColor = System.Drawing.Color.FromArgb(86, 103, 150); break;
                case 5: rgbColor = System.Drawing.Color.FromArgb(239, 225, 95); break;
                case 6: rgbColor = System.Drawing.Color.FromArgb(176, 99, 168); break;
                case 7: rgbColor = System.Drawing.Color.FromArgb(231, 78, 52); break;
                case 8: rgbColor = System.Drawing.Color.FromArgb(247, 171, 190); break;
                case 9: rgbColor = System.Drawing.Color.FromArgb(216, 161, 79); break;
                case 10: rgbColor = System.Drawing.Color.FromArgb(255, 128, 0); break;
                case 11: rgbColor = System.Drawing.Color.FromArgb(239, 225, 94); break;
                case 12: rgbColor = System.Drawing.Color.FromArgb(160, 160, 160); break;
                case 13: rgbColor = System.Drawing.Color.FromArgb(208, 119, 60); break;
                case 14: rgbColor = System.Drawing.Color.FromArgb(208, 119, 61); break;
                case 15: rgbColor = System.Drawing.Color.FromArgb(208, 119, 62); break;
                case 16: rgbColor = System.Drawing.Color.FromArgb(208, 119, 63); break;
            }

            return rgbColor;
        }

        /// <summary>
        /// Both back handlers redirect to the approvals page: this one by an app-relative path, the
        /// other by a path relative to this page's folder.
        /// </summary>
        protected void ASPxButtonCancel_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect("~/AbsencesVacations/AprovVac.aspx");
        }

        /// <summary>
        /// Changing the year reloads the whole calendar for the current employee.
        /// </summary>
        protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadGridData();
        }

        protected void ASPxButtonBack_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect("../AbsencesVacations/AprovVac.aspx");
        }

        /// <summary>
        /// Styles PDF cells: white background, Arial 7 and black text, with header cells and the
        /// month column in light gray. Other cells are colored from the second space-separated
        /// token of their text, the code after the weekday; for example, "&lt;day&gt; FM" gives FM.
        /// Cells without a space are checked for the weekend names. Unlike in the grid, FP, FP2,
        /// FPA and FPA2 share one color here.
        /// </summary>
        protected void ASPxGridViewExporter1_RenderBrick(object sender, ASPxGridViewExportRenderingEventArgs e)
        {
            e.BrickStyle.BackColor = Color.White;
            e.BrickStyle.Font = new Font("Arial", 7.0f);
            e.BrickStyle.ForeColor = Color.Black;

            if (e.RowType == GridViewRowType.Header)
            {
                e.BrickStyle.BackColor = Color.WhiteSmoke;
            }
            else
            {
                if (e.Column.Index == 0)
                {
                    e.BrickStyle.BackColor = Color.WhiteSmoke;
                }
                else
                {
                    if (e.Text.Contains(" "))
                    {
                        string[] sa = e.Text.Split(' ');
                        // A lone " F" on a weekday is a holiday and takes the holiday colors from
                        // the parameters.
                        if (sa[1] == "F")
                        {
                            e.BrickStyle.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor);
                            e.BrickStyle.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor);
                        }
                        else if (sa[1] == "FP" || sa[1] == "FP2" || sa[1] == "FPA" || sa[1] == "FPA2")
                            e.BrickStyle.BackColor = GetColorFromIndex(13);
                        else if (sa[1] == "FA" || sa[1] == "FA2")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(2);
                        }
                        else if (sa[1] == "FM")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(5);
                        }
                        else if (sa[1] == "FM2")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(11);
                        }
                        else if (sa[1] == "J")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(1);
                        }
                        else if (sa[1] == "FO")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(10);
                        }
                        else if (sa[1] == "I")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(7);
                        }
                        else if (sa[1] == "DS")
                        {
                            e.BrickStyle.BackColor = GetColorFromIndex(1);
                        }
                    }
                    else
                    {
                        if (e.Text == Resources.Localization.Resx.Saturday3 || e.Text == Resources.Localization.Resx.Sunday3)
                        {
                            e.BrickStyle.BackColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor);
                            e.BrickStyle.ForeColor = ColorTranslator.FromHtml(TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor);
                        }
                    }
                }
            }
        }

        protected void ASPxButton1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The single reload path, used by consult, year change, popup toggle, save and the first
        /// load. It validates idEmpVacSel, stores the year in yearVacSel, and runs LoadGrid,
        /// LoadVacations, LoadAbsenses and LoadVacAndAbsToGrid in that order, because each step
        /// reads the month strings the previous ones wrote. A null id returns silently; an empty id
        /// or a department id shows an error.
        /// </summary>
        private void LoadGridData()
        {

            if (idEmpVacSel == null)
                return;

            if (idEmpVacSel == "")
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // A department id also clears idEmpVacSel, the grid and the tree text, so the next
            // save or reload starts from no selection.
            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == Guid.Parse(idEmpVacSel)))
            {
                idEmpVacSel = "";
                ASPxGridViewScalesEdit.DataSource = new DataTable();
                ASPxGridViewScalesEdit.DataBind();
                SelectionTree.DdNodes.Text = "";

                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // yearVacSel keeps the year for the painters and for Page_Load's reuse of a stored
            // selection.
            yearVacSel = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);


            LoadGrid();
            LoadVacations();
            LoadAbsenses();
            LoadVacAndAbsToGrid();
        }

        /// <summary>
        /// Consult loads the focused employee and records it in IdEmployeesFromConsult, which the
        /// save handler later requires to match.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            var employee = SelectionTree.GetFocusedNode();
            if (employee == null)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            idEmpVacSel = employee.Id.ToString();
            IdEmployeesFromConsult = employee.Id.ToString();

            LoadGridData();
        }

        /// <summary>
        /// Toggling popups reloads the data, because hover handlers are attached only while cells
        /// are rendered.
        /// </summary>
        protected void ASPxCheckBoxShowPopups_CheckedChanged(object sender, EventArgs e)
        {
            LoadGridData();
        }

        /// <summary>
        /// Data rows are fixed at 46 pixels high.
        /// </summary>
        protected void ASPxGridViewScalesEdit_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
        {
            if (e.RowType == GridViewRowType.Data)
            {
                e.Row.Height = System.Web.UI.WebControls.Unit.Pixel(46);
            }
        }
    }
}
