namespace time.track.logic
{
    /// <summary>Which records a schedule query shows by their approval state.</summary>
    public enum SchedulePropertiesShowApprovalStateType
    {
        All,
        ApprovedOnly
    }
}
