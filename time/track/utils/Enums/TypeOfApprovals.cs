namespace time.track.utils.Enums
{
    /// <summary>The change an employee record waits approval for (EmployeeDto.TypeOfApproval).</summary>
    public enum TypeOfApprovals
    {
        delete = 3,
        enable = 5
    }
}
