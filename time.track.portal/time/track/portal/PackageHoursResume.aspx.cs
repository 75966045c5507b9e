using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track.portal
{
    public partial class PackageHoursResume : BasePageExtended
    {
        public List<PackageHoursViewModel> PackageHoursResumeList
        {
            get { return GetSessionValue<List<PackageHoursViewModel>>("PackageHoursResumeList"); }
            set { SetSessionValue("PackageHoursResumeList", value); }
        }


        /// <summary>
        /// Data-only roles cannot pick other employees, so the employee selector is hidden for them
        /// on the first load.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursResume, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("PackageHours", "");

                // The date range is restored from the user's saved filter preferences on the first
                // load.
                ASPxDateEditStart.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEnd.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelDepartamento.Visible = false;
                }
            }
            else
            {
                BindGridView();
            }
        }


        /// <summary>
		/// Método de carga del idioma de cada label
		/// </summary>
		private void loadLanguageResources()
        {
            // Breadcrumb y menú
            UpdateBreadcrumbText(Resx.Time, Resx.PackageHours);
            SetActiveMenuItems("ParentTime", "PackageHours");

            // Títulos y textos generales
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.PackageHours;
            ASPxLabelDepartamento.Text = Resx.Employees + ":";
            ASPxLabel3.Text = Resx.EndDate + ":";
            ASPxLabel4.Text = Resx.StartDate + ":";
            ASPxButton2.Text = Resx.Consult;
        }


        private void BindGridView()
        {
            ASPxGridView1.DataSource = this.PackageHoursResumeList;
            ASPxGridView1.DataBind();
        }


        /// <summary>
        /// Obtiene datos de horas de paquete para los empleados seleccionados y dentro del rango de fechas especificado
        /// </summary>
        public void GetTable()
        {
            // An inverted range is rejected before the filter is saved, so invalid dates never
            // reach the stored preferences.
            if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Guardar el filtro en las preferencias del usuario
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStart.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEnd.Date;

            List<Guid> selectedEmployeeList = SelectionTree.GetSelectedEmployeesByRole();

            // The filter dates are saved even when no employee is selected and the query is
            // refused.
            if (selectedEmployeeList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            this.PackageHoursResumeList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.Database.GetHourPackageResumeListDto(
                                                                                        selectedEmployeeList, ASPxDateEditStart.Date, ASPxDateEditEnd.Date));

            // Merge con datos de empleados
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursResumeList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

            // Comprobar si no hay registros para los empleados seleccionados y mostrar el mensaje de que no hay datos mediante una alerta
            if (PackageHoursResumeList.Count == 0)
            {
                ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
            }

            BindGridView();
        }


        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetTable();
        }




        protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
        {

            if (e.ButtonID == "approveButton" || e.ButtonID == "disapproveButton")
            {
                ASPxGridView gridView = sender as ASPxGridView;
                var idEmployeeObj = gridView.GetRowValues(e.VisibleIndex, "IdEmployee");
                if (idEmployeeObj != null && Guid.TryParse(idEmployeeObj.ToString(), out Guid idEmployee))
                {
                    bool visible = true;

                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        visible = false;
                    }
                    else if(!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                    {
                        visible = false;
                    }

                    e.Visible = visible ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                    // Approve shows only on unapproved rows and disapprove only on approved ones;
                    // a null Approved value leaves both buttons visible.
                    if (visible)
                    {
                        var aprovedObj = gridView.GetRowValues(e.VisibleIndex, "Approved");
                        if (aprovedObj != null)
                        {
                            var isApproved = SharedUtils.GetBool(aprovedObj, false);

                            if (e.ButtonID == "approveButton")
                            {
                                e.Visible = isApproved ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                            }
                            else
                            {
                                e.Visible = isApproved ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The row delete is cancelled; pressing delete (the disapprove button) only sets Approved
        /// to false on the record.
        /// </summary>
        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // Cancelar el evento de eliminación
            e.Cancel = true;

            // En caso de haber presionado el botón de eliminar, se desaprobará el registro de horas de paquete
            ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), false);

            // The grid is requeried so the approved state and button visibility show the saved
            // value.
            GetTable();
        }

        protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            // Only "approve:<guid>" callbacks act; an unparseable id is ignored without any
            // message.
            if (e.Parameters.StartsWith("approve:"))
            {
                string idStr = e.Parameters.Substring("approve:".Length);
                Guid id;
                if (Guid.TryParse(idStr, out id))
                {
                    ProcessHoursPackageResume(id, true);
                    GetTable(); // Refresca la grilla completa
                }
            }
        }


        /// <summary>
        /// Procesa la aprobación o no de un resumen de horas del paquete y actualiza la información.
        /// </summary>
        /// <param name="idHoursPackageResume">El identificador único del resumen de horas del paquete a procesar.</param>
        /// <param name="approved">Indica si el resumen de horas se está aprobando o no.</param>
        private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool approved)
        {
            // Los roles de solo datos no pueden aprobar ni desaprobar
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                return;
            }

            // Buscar coincidencia con el elemento en el modelo cargado
            var currentModel = PackageHoursResumeList.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);


            if (currentModel != null)
            {
                // Verificar si puede y debe aprobar para si mismo
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == currentModel.IdEmployee)
                {
                    // Own records are skipped without any alert when automatic approval is off,
                    // matching the hidden buttons.
                    return;
                }

                // Verificar si el dia está bloqueado
                if (Database.CheckIfDayIsLocked(currentModel.IdEmployee, currentModel.Date) ||
                    (currentModel.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees && Database.CheckIfDayIsLockedToEmployees(currentModel.IdEmployee, currentModel.Date)))
                {
                    // This runs from callbacks too, where a server alert box may not show; unlike
                    // the approve page there is no JS property path here.
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // Actualiza el elemento cargado en el modelo con el valor de Approved
                currentModel.HourPackageResume.Approved = approved;

                TimeTrackLogic.Logic.Database.UpdateHourPackageResumeDto(currentModel.HourPackageResume);
            }
        }

    }
}
