/*
 * Lets the user edit a copy of the overtime types in a grid and apply it to every employee picked
 * on the assignment screen. On first load, the shared AuxiliarTables.TypeExtraHours list is
 * deep-cloned into session, and every request binds the grid to that session copy. Grid row edits
 * are cancelled at the grid and written into the session copy instead. ButtonSave_Click saves the
 * per-employee flag. When the flag is set, it also adds or updates each employee's overtime rows
 * from the session copy.
 */
using DataLayer;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelEmployeesTypeExtraHours : BasePageExtended
    {
        /// <summary>
        /// Session-backed copy of the overtime types, kept across postbacks and callbacks under one
        /// key; it is what the grid shows and what the save reads.
        /// </summary>
        private List<TypeExtraHourDto> PanelEmployeesTypeExtraHoursList
        {
            get { return GetSessionValue<List<TypeExtraHourDto>>("PanelEmployeesTypeExtraHoursList"); }
            set { SetSessionValue("PanelEmployeesTypeExtraHoursList", value);}
        }
        protected UpdatePanel UpdatePanel1;
        protected ASPxCheckBox ASPxCheckBoxDifferentTypeExtraHours;
        protected ASPxButton ButtonSave;
        protected ASPxGridView ASPxGridViewEmployeesTypeExtraHours;
        
        protected void Page_Load(object sender, EventArgs e)     {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack) {
                AddViewPageAudit("DataAtribs", "OvertimesType");
                // Deep-cloned so edits in the grid never change the shared list in AuxiliarTables.
                PanelEmployeesTypeExtraHoursList = SharedUtils.DeepClone(AuxiliarTables.TypeExtraHours);
            }
            // Bound on every request, outside the first-load block, so the grid has its data on
            // postbacks and callbacks too.
            BindGridView();
        }

        void loadLanguageResources()  {
            ButtonSave.Text = Resx.Confirm;
        }

        void BindGridView() {
            ASPxGridViewEmployeesTypeExtraHours.DataSource = PanelEmployeesTypeExtraHoursList;
            ASPxGridViewEmployeesTypeExtraHours.DataBind();
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Existing rows for all selected employees come from one call and are filtered per
            // employee below.
            List<EmployeeTypeExtraHourDto> checkEmployeesTypeOfOvertimesList = Database.GetEmployeeTypeExtraHourListDto(EmployeesDataAssignmentIdsSelected);
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    // The flag is saved whether checked or not; rows are written only when it is
                    // checked, and unchecking leaves existing rows as they are.
                    employee.DifferentTypeExtraHours = ASPxCheckBoxDifferentTypeExtraHours.Checked;
                    Database.UpdateEmployeeDto(employee);
                    if (ASPxCheckBoxDifferentTypeExtraHours.Checked)
                    {
                        List<EmployeeTypeExtraHourDto> employeeTypeOvertimesDtoList = checkEmployeesTypeOfOvertimesList.Where(x => x.IdEmployees == idEmployee).ToList();
                        // Values come from the session copy, as edited in the grid.
                        foreach (TypeExtraHourDto typeOfOvertimesDto in PanelEmployeesTypeExtraHoursList) {
                            EmployeeTypeExtraHourDto employeeTypeOfOvertimesDto = employeeTypeOvertimesDtoList.FirstOrDefault(x => x.IdTypeExtraHours == typeOfOvertimesDto.IdTypeExtraHours);
                            // A missing row is added with every field of the type; an existing one
                            // gets only Code, Factor, Description and NumberHours, keeping its
                            // IsByPeriod, StartTime and EndTime.
                            if (employeeTypeOfOvertimesDto == null) {
                                Database.AddEmployeeTypeExtraHourDto(new EmployeeTypeExtraHourDto
                                {
                                    IdTypeExtraHours = typeOfOvertimesDto.IdTypeExtraHours,
                                    IdEmployees = idEmployee,
                                    Code = typeOfOvertimesDto.Code,
                                    Factor = typeOfOvertimesDto.Factor,
                                    Description = typeOfOvertimesDto.Description,
                                    NumberHours = typeOfOvertimesDto.NumberHours,
                                    IsByPeriod = typeOfOvertimesDto.IsByPeriod,
                                    StartTime = typeOfOvertimesDto.StartTime,
                                    EndTime = typeOfOvertimesDto.EndTime
                                });
                            } else {
                                employeeTypeOfOvertimesDto.Code = typeOfOvertimesDto.Code;
                                employeeTypeOfOvertimesDto.Factor = typeOfOvertimesDto.Factor;
                                employeeTypeOfOvertimesDto.Description = typeOfOvertimesDto.Description;
                                employeeTypeOfOvertimesDto.NumberHours = typeOfOvertimesDto.NumberHours;
                                Database.UpdateEmployeeTypeExtraHourDto(employeeTypeOfOvertimesDto);
                            }
                        }
                    }
                }
            }
            ShowAlertBox(Resx.ParametersUpdated, "Success", "");
        }

        protected void ASPxGridViewEmployeesTypeExtraHours_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            // The edit is closed and cancelled so the grid does not write to its data source; the
            // new values go into the session row instead and reach the database only through
            // ButtonSave_Click.
            ASPxGridViewEmployeesTypeExtraHours.CancelEdit();
            e.Cancel = true;
            Guid idTypeExtraHours = SharedUtils.GetGuid(e.Keys["IdTypeExtraHours"]);
            TypeExtraHourDto row = PanelEmployeesTypeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHours);
            if (row != null)
            {
                // A null Code becomes an empty string, and Factor and NumberHours are read with 0
                // as their default.
                row.Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString();
                row.Factor = SharedUtils.GetDecimal(e.NewValues["Factor"], 0);
                row.NumberHours = SharedUtils.GetInt(e.NewValues["NumberHours"], 0);
            }
        }
    }
}
