using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ViewModels;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track.portal
{
    public partial class PackageHoursAvailable : BasePageExtended
    {
        public List<PackageHourAvailableViewModel> PackageHoursAvailableList
        {
            get { return GetSessionValue<List<PackageHourAvailableViewModel>>("PackageHoursAvailableList"); }
            set { SetSessionValue("PackageHoursAvailableList", value); }
        }


        /// <summary>
        /// On the first load the grid is empty until Consult is pressed; later requests rebind from
        /// the session list.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursAvailable, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true))   return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("PackageHoursTotal", "");

                // Data-only roles cannot pick other employees, so the employee selector and its
                // label are hidden.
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
            UpdateBreadcrumbText(Resx.Time, Resx.PackageHoursTotal);
            SetActiveMenuItems("ParentTime", "PackageHoursTotal");

            // Títulos y textos generales
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.PackageHoursTotal;
            ASPxLabelDepartamento.Text = Resx.Employees + ":";
            ASPxButton2.Text = Resx.Consult;
        }


        private void BindGridView()
        {
            ASPxGridView1.DataSource = this.PackageHoursAvailableList;
            ASPxGridView1.DataBind();
        }


        /// <summary>
        /// Obtiene las horas de paquete disponibles para los empleados seleccionados
        /// </summary>
        public void GetTable()
        {
            var selectedEmployees = SelectionTree.GetSelectedEmployeesByRole();
            var packageHours = Database.GetHourPackageListDto(selectedEmployees);

            // The current month and year come from the server clock, so the month rolls over on
            // server time, not the user's.
            var currentMonth = DateTime.Now.Month;
            var currentYear = DateTime.Now.Year;
            var processedPackages = new List<HourPackageDto>();

            // An empty selection gives an empty list and the no-data alert rather than a selection
            // warning.
            foreach (var idEmployee in selectedEmployees)
            {
                // Only one record per employee is used, the first match for the current month and
                // year; earlier months are ignored.
                var currentPackage = packageHours.FirstOrDefault(x => x.IdEmployee == idEmployee && x.Month == currentMonth && x.Year == currentYear);

                // Si no hay paquete para el mes actual se crea uno
                if (currentPackage == null)
                {
                    // With no stored record for this month, the balance is computed live; the
                    // resulting object has no id and is never saved, so it is display only.
                    var totalPackageHours = Core.GetTotalPackageHours(idEmployee, DateTime.Now);

                    // En caso de no haber paquete para este mes se crea un objeto de paquete sin Id y manteniendo el resto de datos
                    var newPackage = new HourPackageDto
                    {
                        IdEmployee = idEmployee,
                        Date = DateTime.Now,
                        Month = currentMonth,
                        Year = currentYear,
                        Balance = totalPackageHours,
                        CreatedAt = DateTime.Now
                    };

                    processedPackages.Add(newPackage);
                }
                else
                {
                    processedPackages.Add(currentPackage);
                }
            }

            // En caso de haber asignado todo correctamente se muestran en la grilla los datos
            this.PackageHoursAvailableList = ViewModelFactory.CreateMany(processedPackages);

            // Merge con datos de empleados
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursAvailableList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

            // Comprobar si no hay registros para los empleados seleccionados y mostrar el mensaje de que no hay datos mediante una alerta
            if (PackageHoursAvailableList.Count == 0)
            {
                ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
            }

            BindGridView();
        }


        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetTable();
        }
    }
}
