/*
 * Sets which document types the employees picked on the assignment screen may see. On first load,
 * the list box inside the drop-down is bound to document types. The filter argument depends on
 * whether the logged-in user's own record allows all types; if not, the ids of the types linked to
 * that user are passed. ButtonSave_Click stores the allow-all flag on each employee and, when the
 * flag is off, links any selected type the employee lacks. The checkbox handler disables the
 * drop-down while allow-all is checked.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelDocumentsType : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxCheckBox ASPxCheckBoxallowAllDocumentsType;
        protected ASPxLabel ASPxLabelDocumentsType;
        protected ASPxDropDownEdit ASPxDropDownEditDocumentsType;
        protected ASPxButton ButtonSave;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "TypeOfDocuments");
                // The list box sits inside the drop-down and is found by id; if it is missing,
                // nothing is bound.
                ASPxListBox listboxDocumentType = (ASPxListBox)ASPxDropDownEditDocumentsType.FindControl("listBoxDocumentsType");
                if (listboxDocumentType != null)
                {
                    var documents = TimeTrackLogic.Logic.DbMethods.GetAllDocumentsType(TimeTrackLogic.Logic.EmployeeDetails.Employee.AllowAllDocumentsType ? "" : TimeTrackLogic.Logic.DbMethods.GetListOfIdsEmployeesDocumentsType(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()));
                    listboxDocumentType.DataSource = documents;
                    // Item values come from each row's "id", and the shown text from "name".
                    listboxDocumentType.ValueField = "id";
                    listboxDocumentType.TextField = "name";
                    listboxDocumentType.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelDocumentsType.Text = Resx.TypeOfDocuments + ":";
            ASPxCheckBoxallowAllDocumentsType.Text = "Permitir visualizar todos os tipo de documentos";
            ButtonSave.Text = Resx.Confirm;
        }


        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            ASPxListBox listboxDocumentType = (ASPxListBox)ASPxDropDownEditDocumentsType.FindControl("listBoxDocumentsType");
            // A selection is required only while allow-all is off and the list box exists.
            if (!ASPxCheckBoxallowAllDocumentsType.Checked && listboxDocumentType != null && listboxDocumentType.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.SelectTypeOfDocuments, "Error", "");
                return;
            }

            // Existing links for all selected employees are fetched in one call and filtered per
            // employee below.
            List<EmployeeDocumentTypeDto> employeesDocumentType = Database.GetEmployeeDocumentTypeListDto(EmployeesDataAssignmentIdsSelected);
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    employee.AllowAllDocumentsType = ASPxCheckBoxallowAllDocumentsType.Checked;
                    Database.UpdateEmployeeDto(employee);
                    // Links are touched only when allow-all is off; with it on, just the flag is
                    // saved.
                    if (listboxDocumentType != null && !ASPxCheckBoxallowAllDocumentsType.Checked)
                    {
                        List<EmployeeDocumentTypeDto> employeeDocumentTypeDtoList = employeesDocumentType.Where(x => x.IdEmployees == idEmployee).ToList();
                        foreach (ListEditItem item in listboxDocumentType.SelectedItems)
                        {
                            Guid idDocumentsType = SharedUtils.GetGuid(item.Value);
                            // A type is linked only if the employee does not have it yet, so
                            // saving twice adds no duplicates; links that are not selected now are
                            // left in place.
                            if (employeeDocumentTypeDtoList.FirstOrDefault(x => x.IdDocumentsType == idDocumentsType) == null)
                            {
                                Database.AddEmployeeDocumentTypeDto(new EmployeeDocumentTypeDto
                                {
                                    IdEmployees = idEmployee,
                                    IdDocumentsType = idDocumentsType
                                });
                            }
                        }
                    }
                }
            }
            ShowAlertBox(Resx.Success, "Success", "");
        }

        /// <summary>
        /// Runs when the allow-all box changes and enables the drop-down only while the box is
        /// unchecked.
        /// </summary>
        protected void ASPxCheckBoxAllDocumentsType_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxallowAllDocumentsType.Checked)
            {
                ASPxDropDownEditDocumentsType.Enabled = false;
            }
            else
            {
                ASPxDropDownEditDocumentsType.Enabled = true;
            }
        }
    }
}
