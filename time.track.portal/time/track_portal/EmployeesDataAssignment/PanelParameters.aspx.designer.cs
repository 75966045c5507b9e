namespace time.track_portal.EmployeesDataAssignment
{
	public partial class PanelParameters
	{
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::DevExpress.Web.ASPxButton ButtonSave;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRemovePause;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRemovePauseNoMoves;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHolidaysIgnored;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxIgnoreExtraHours;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxusePackageHours;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllowPortalMovement;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllowMobileMovement;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllowTeleworkMovement;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllowDrag;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxNotAllowRemoveSendPosition;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelGmtTime;
		protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxGmtTime;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxmandatoryToMake2Movements;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxmandatoryToMake4Movements;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelMinExtraHoursToExport;
		protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinExtraHoursToExport;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxoneMoveADay;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxtwoMovesADay;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxfourMovesADay;
		protected global::System.Web.UI.WebControls.Label LabelSeparatorMobile;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxNotShowMap;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllowOfflineMovements;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxsendDriveStatus;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxmandatoryChooseTask;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxNeedToSendDetails;
		protected global::System.Web.UI.WebControls.Label LabelSeparatorParameters;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDifferentConfigs;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule;
		protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelStartNightWork;
		protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditStartNightWork;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelEndNightWork;
		protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditEndNightWork;
	}
}
