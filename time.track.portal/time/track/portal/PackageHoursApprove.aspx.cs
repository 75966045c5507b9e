using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using time.track.utils.ViewModels;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track.portal
{
    public partial class PackageHoursApprove : BasePageExtended
    {
        /// <summary>
        /// The last loaded result set is kept in session so postbacks and callbacks can rebind the
        /// grid and look up rows by id without querying again; it is null until the first
        /// successful query.
        /// </summary>
        public List<PackageHoursViewModel> PackageHoursApproveViewModel
        {
            get { return GetSessionValue<List<PackageHoursViewModel>>("PackageHoursApproveViewModel"); }
            set { SetSessionValue("PackageHoursApproveViewModel", value); }
        }


        /// <summary>
        /// On the first plain GET the grid stays empty until the user queries; every postback or
        /// callback rebinds from the session list so grid operations see the same rows.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Access needs both the page function and either a cloud deployment or the
            // package-hours licence module; the null-conditional checks treat a missing logic or
            // licence object as not licensed.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursApprove, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true)) return;

            LoadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApprovePackageHours", "");
                return;
            }
            // The grid must be rebound on every postback and callback, before event handlers run,
            // or selection, custom buttons and row keys would refer to an unbound grid.
            BindGridView();
        }


        private void BindGridView()
        {
            ASPxGridView1.DataSource = this.PackageHoursApproveViewModel;
            ASPxGridView1.DataBind();
        }


        private void LoadLanguageResources()
        {
            // Breadcrumb y menú
            UpdateBreadcrumbText(Resx.Time, Resx.ApprovePackageHours);
            SetActiveMenuItems("ParentTime", "ApprovePackageHours");

            // Títulos y textos generales
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.ApprovePackageHours;
            ASPxLabelDepartamento.Text = Resx.Employees + ":";
            ASPxButton2.Text = Resx.Consult;
            ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
            ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
        }


        // Método para obtener y mostrar todos los registros
        private void GetTable()
        {
            // Comprobar si hay algún empleado seleccionado en el filtro del árbol de empleados
            if (this.SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // En caso de haber algún empleado seleccionado realizar la consulta con los filtros
            this.PackageHoursApproveViewModel = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.Database.GetHourPackageResumeListDtoToApproveByEmployees(
            this.SelectionTree.GetSelectedEmployees(), ASPxCheckBoxShowDeleted.Checked));

            // Merge con datos de empleados
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursApproveViewModel, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

            // Comprobar si no hay registros para los empleados seleccionados y mostrar el mensaje de que no hay datos mediante una alerta
            if (PackageHoursApproveViewModel.Count == 0)
            {
                ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
            }

            BindGridView();
        }




        /// <summary>
        /// Procesa la aprobación o no de un resumen de horas del paquete y actualiza la información.
        /// </summary>
        /// <param name="idHoursPackageResume">El identificador único del resumen de horas del paquete a procesar.</param>
        /// <param name="delete">Indica si el resumen de horas se está eliminando o actualizando.</param>
        private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool delete, bool fromGrid = false)
        {
            // Buscar coincidencia con el elemento en el modelo cargado
            var currentModel = PackageHoursApproveViewModel.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);


            // Ids not in the loaded list are ignored without any message, so a stale selection
            // after a new query does nothing.
            if (currentModel != null)
            {
                // Verificar si puede y debe aprobar para si mismo
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == currentModel.IdEmployee)
                {
                    // Own records are skipped without any alert when the user lacks automatic
                    // approval, so batch operations simply leave them unchanged.
                    return;
                }

                // Verificar si el dia está bloqueado
                if (Database.CheckIfDayIsLocked(currentModel.IdEmployee, currentModel.Date) ||
                    (currentModel.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees && Database.CheckIfDayIsLockedToEmployees(currentModel.IdEmployee, currentModel.Date)))
                {
                    // Inside a grid callback a server alert box cannot render, so the message goes
                    // through client-side JS properties that the page script reads instead.
                    if (fromGrid)
                    {
                        ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                        ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    }
                    else
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    }
                    return;
                }

                // Actualiza o elimina el resumen de horas del paquete 
                currentModel.HourPackageResume.Approved = true;
                // Both approve and discard mark the record as approved; only the real type
                // differs, so a discarded record is kept with the ignore type rather than removed.
                currentModel.HourPackageResume.IdTypeHourPackageReal = delete ? Oids.idTypeHoursPackageRealIgnore : Oids.idTypeHoursPackageRealPackageHours;

                TimeTrackLogic.Logic.Database.UpdateHourPackageResumeDto(currentModel.HourPackageResume);
            }
        }




        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetTable();
        }

        protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
        {
            // Any failure is logged and swallowed, so a bad id partway through leaves earlier
            // records already updated and the grid not refreshed.
            try
            {
                // Obtener la lista actual de registros seleccionados
                var allSelected = (List<object>)ASPxGridView1.GetSelectedFieldValues(new string[] { "IdHoursPackageResume" });

                // Verificar que no esté vacía la selección
                if (allSelected.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                // Proceder a procesar resumenes de horas de paquete
                foreach (var item in allSelected)
                {
                    // Each selected id is checked and saved on its own; locked or own records are
                    // skipped and the rest still go through.
                    ProcessHoursPackageResume(Guid.Parse(item.ToString()), false);
                }
                // Procesar y mostrar todos los registros
                GetTable();
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }


        protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // Obtener la lista actual de registros seleccionados
                var allSelected = (List<object>)ASPxGridView1.GetSelectedFieldValues(new string[] { "IdHoursPackageResume" });

                // Verificar que no esté vacía la selección
                if (allSelected.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                // Proceder a procesar resumenes de horas de paquete
                foreach (var item in allSelected)
                {
                    // Discard runs the same per-record checks as approve and keeps going past
                    // records it refuses.
                    ProcessHoursPackageResume(Guid.Parse(item.ToString()), true);
                }
                // Procesar y mostrar todos los registros
                GetTable();
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }




        protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
        {

            // These buttons are hidden for data-only roles and on the user's own rows without
            // automatic approval, matching the checks applied again on the server.
            if (e.ButtonID == "approveButton" || e.ButtonID == "deleteButton")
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
                    else if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                    {
                        visible = false;
                    }

                    e.Visible = visible ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                }
            }
        }

        /// <summary>
        /// The real row delete is cancelled; pressing delete becomes a discard that keeps the
        /// record under the ignore type.
        /// </summary>
        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // Cancelar el evento de eliminación
            e.Cancel = true;

            // En caso de haber presionado el botón de eliminar, se inactivará el registro en la asignación de horas de paquete
            ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), true, true);


            // Procesar y mostrar todos los registros
            GetTable();
        }


        /// <summary>
        /// Only parameters of the form "approve:&lt;guid&gt;" are acted on; anything else,
        /// including an id that does not parse, is ignored.
        /// </summary>
        protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            if (e.Parameters.StartsWith("approve:"))
            {
                string idStr = e.Parameters.Substring("approve:".Length);
                Guid id;
                if (Guid.TryParse(idStr, out id))
                {
                    ProcessHoursPackageResume(id, false, true);
                    GetTable(); // Refresca la grilla completa
                }
            }
        }
    }
}
