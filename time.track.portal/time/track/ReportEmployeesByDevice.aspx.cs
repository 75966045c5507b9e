/*
 * Builds a report of employee movements per device over a date range. On the first request it
 * shows the shared start and end filter dates, hides the employee tree for a role limited to its
 * own data, and fills the device list. A click writes an audit entry and checks the dates and the
 * device choice. It then turns the chosen devices, employees and departments into id lists for
 * Reporting.logicReportEmployeesByDevice.ConsultData. That call fills the result, device and total
 * fields, which GenerateReport passes to XtraReportEmployeesByDevice and shows in the viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public class ReportEmployeesByDevice : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonReport;
        protected ASPxLabel ASPxLabel4;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel1;
        protected ASPxDropDownEdit ASPxDropDownEdit1;
        protected ASPxLabel ASPxLabel3;
        protected ASPxDateEdit ASPxDateEdit1;
        protected ASPxLabel ASPxLabel2;
        protected ASPxDateEdit ASPxDateEdit2;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

        /// <summary>
        /// The access check comes first and ends the request before any label or data is set. The
        /// labels are set on every request, but the filters and list box are set only on the first.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek)) { return; }
            else
            {

                loadLanguageResources();
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("ReportEmployeesByDevice", "");
                        // The pickers start from the filter dates kept on EmployeeDetails. The
                        // click handler writes them back, so a chosen range carries over to later
                        // visits and to the monthly time sheet page, which uses the same
                        // properties.
                        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters; 
                        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                        InitData();                    
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Devices, Resources.Localization.Resx.MovementsPerDeviceWeekly);
            SetActiveMenuItems("ParentDevices", "MovementsPerDeviceWeekly");
            PageHeaderLabel.Text = Resources.Localization.Resx.MovementsPerDeviceWeekly;
            ASPxLabel4.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }
        /// <summary>
        /// For an OnlyIsDataBool role the tree and its label are hidden, because the click handler
        /// then uses only the logged-in employee. It also builds an empty result schema and binds
        /// the device list.
        /// </summary>
        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel4.Visible = false;
            }

            // Each row holds up to five entry and exit pairs as text, and the hours both as
            // display strings and as floats. On a click this table is replaced by the one
            // ConsultData returns.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("late", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("hasErrors", typeof(string));
            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));

            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idEmployee", typeof(string));
            selectedDevices.Columns.Add("number", typeof(string));
            selectedDevices.Columns.Add("name", typeof(string));
            selectedDevices.Columns.Add("depName", typeof(string));


            // The list box sits inside the drop-down and is found by its ID "listBox". The cast
            // and the later calls need a control with exactly that ID.
            ASPxListBox lbox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            lbox.Items.Clear();
            
            // The item value is IdDevices and the text is name. The click handler reads both back,
            // the value as the device key and the text as its label.
            lbox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            lbox.ValueField = "IdDevices";
            lbox.TextField = "name";
            lbox.DataBind();
        }

        /// <summary>
        /// A null or empty result hides the viewer and shows an alert instead of an empty report.
        /// Otherwise it needs selectedDevices, result and totalFinal from the same click.
        /// </summary>
        private void GenerateReport()
        {
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            XtraReportEmployeesByDevice report = new XtraReportEmployeesByDevice(TimeTrackLogic.Logic);
            
            report.addData(selectedDevices, result, totalFinal, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.MovementsPerDeviceWeekly, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(new DevExpress.XtraReports.Web.CachedReportSourceWeb(report));
        }

        /// <summary>
        /// The audit entry is written before any validation, so requests rejected for bad dates or
        /// no device are still logged.
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Each language's "ConsultReport" template is filled with the report name, the
            // drop-down text (the chosen devices) and both date texts as placeholders 0 to 3.
            String logPT = string.Format(logic.Shared.Rm_GetString("ConsultReport", "PT"), logic.Shared.Rm_GetString("ReportEmployeesByDevice", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            String logEN = string.Format(logic.Shared.Rm_GetString("ConsultReport", "EN"), logic.Shared.Rm_GetString("ReportEmployeesByDevice", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            String logFR = string.Format(logic.Shared.Rm_GetString("ConsultReport", "FR"), logic.Shared.Rm_GetString("ReportEmployeesByDevice", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            String logES = string.Format(logic.Shared.Rm_GetString("ConsultReport", "ES"), logic.Shared.Rm_GetString("ReportEmployeesByDevice", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859",logPT,logEN,logFR,logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Equal dates pass. Only a start later than the end is rejected.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, alertType: "Error");
                return;
            }

            try
            {
                // The filters are saved before the device check, so a request rejected for having
                // no device still keeps the new dates.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                ASPxListBox lbox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
                if (lbox.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, alertType: "Error");
                    return;
                }

                result = new DataTable();
                selectedDevices = new DataTable();

                DateTime dtStart = ASPxDateEdit1.Date;
                DateTime dtEnd = ASPxDateEdit2.Date;

                // A start picked at 14:30 becomes midnight of that day, and the end becomes
                // 23:59:59 of its day, so both end days are covered.
                dtStart = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, 0, 0, 0);
                dtEnd = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, 23, 59, 59);

                String listDevices = "";
                Dictionary<string, string> selectedDeviceItems = new Dictionary<string, string>();
                foreach (DevExpress.Web.ListEditItem item in lbox.SelectedItems)
                {
                    // The dictionary is keyed by device id, so two selected items with the same
                    // value would make Add throw and land in the catch.
                    selectedDeviceItems.Add(item.Value.ToString(), item.Text);
                    // Ids are single-quoted and comma-joined: devices A and B give "'A', 'B'".
                    listDevices += (listDevices == "" ? String.Format("'{0}'", item.Value) : String.Format(", '{0}'", item.Value));
                }

                //PERCORREMOS TODAS OS UTILIZADORES SELECCIONADOS NA ARVORE.
                String listEmployees = "";
                // The department ids are kept once each by the Contains check, so ten employees
                // from one department add a single entry.
                ArrayList listDep = new ArrayList();

                // For this role the tree is ignored, and only the user's own employee id and
                // department are sent.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    listEmployees = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                    listDep.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment);
                }
                else
                {
                    // If nothing is ticked in the tree, listEmployees stays empty and listDep has
                    // no entries, and both are passed on as they are.
                    foreach (EmployeeReportDto obj in SelectionTree.GetSelectedNodesReport())
                    {
                        listEmployees += (listEmployees == "" ? String.Format("'{0}'", obj.IdEmployees) : String.Format(", '{0}'", obj.IdEmployees));

                        if (!listDep.Contains(obj.IdDepartment.ToString()))
                            listDep.Add(obj.IdDepartment.ToString());
                    }
                }
                
                if (selectedDeviceItems.Count > 0)
                {
                    DataTable logDevices = new DataTable();
                    DataTable dataResult = new DataTable();
                    Int32 auxFinal = 0;
                    // ConsultData fills the three ref values. They must be copied into result,
                    // selectedDevices and totalFinal before GenerateReport, which reads only the
                    // fields.
                    Reporting.logicReportEmployeesByDevice.ConsultData(TimeTrackLogic.Logic, selectedDeviceItems, listDep, listEmployees, listDevices, dtStart, dtEnd, ref dataResult, ref logDevices, ref auxFinal);
                            
                    result = dataResult;
                    this.selectedDevices = logDevices;
                    totalFinal = auxFinal;

                    GenerateReport();
                }
            }
            catch (Exception se)
            {
                // Errors are logged with an empty message and no alert, so the viewer keeps
                // whatever it showed before.
                utils.Shared.Log.Error("", se);
            }
        }
    }
}
