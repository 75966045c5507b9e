namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public bool NeedApprovedBySuperior { get; set; }
        public bool ApprovalLevelUp { get; set; }
        public int NumberDaysRaiseApprovalLevel { get; set; }
        public bool IgnoreCoordinates { get; set; }
        public string ExceptionsBackColor { get; set; } = "Red";
        public string ExceptionsTextColor { get; set; } = "White";
    }
}
