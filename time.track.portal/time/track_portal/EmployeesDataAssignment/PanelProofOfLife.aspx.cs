/*
 * Sets the next proof-of-life date for every selected employee. ButtonSave_Click loads all
 * existing proof records once, then for each id either inserts a new record, with the proof and
 * real-proof dates set to now, or changes only DateNextProofOfLife on the record it finds.
 */
using System;
using System.Linq;
using DevExpress.Web;
using time.track.resources.Resources;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;

namespace time.track_portal.EmployeesDataAssignment
{
	using Resources = time.track.resources.Resources;

    public partial class PanelProofOfLife : BasePageExtended
	{

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!ValidateUserAccess()) return;
			loadLanguageResources();

			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("DataAtribs", "ProofOfLife");

				// Today is only the initial value; the user picks the next date before confirming.
				ASPxDateEditDateNextProofOfLife.Date = DateTime.Now;
			}
		}

		private void loadLanguageResources()
		{
			ButtonSave.Text = Resources.Localization.Resx.Confirm;
		}

		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			// All records are fetched once before the loop, so a single read serves every selected
			// id instead of one query per employee.
			var employeesWithProofOfLife = Database.GetAllEmployeeProofOfLifeDto();

			foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				// FirstOrDefault matches on IdEmployees, so if an employee has several records
				// only the first one found is updated.
				var actualProof = employeesWithProofOfLife.FirstOrDefault(x => x.IdEmployees == idEmployee);

				if (actualProof == null)
				{
					Database.AddEmployeeProofOfLifeDto(new EmployeeProofOfLifeDto()
					{
						IdEmployees = idEmployee,
						DateProofOfLife = DateTime.Now,
						DateNextProofOfLife = ASPxDateEditDateNextProofOfLife.Date,
						DateRealProofOfLife = DateTime.Now,
					});
				}
				else
				{
					// Only the next date changes; the existing proof dates are kept. The editor's
					// value is stored as is, without truncating its time part.
					actualProof.DateNextProofOfLife = ASPxDateEditDateNextProofOfLife.Date;
					Database.UpdateEmployeeProofOfLifeDto(actualProof);
				}
			}

			ShowAlertBox(Resources.Localization.Resx.SuccessfullySaved, "Success", "");
		}
	}
}
