using System;

namespace time.track.logic.Dtos
{
    /// <summary>An expense an employee asked for (Expenses) with its approval: status 0 pending, 1 approved, 2 refused, and when it was decided.</summary>
    public class ExpenseWithApprovalsDto
    {
        public Guid IdExpenses { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public double Value { get; set; }
        public int Status { get; set; }
        public DateTime? ApprovalDate { get; set; }
        public string StatusName { get; set; }
    }
}
