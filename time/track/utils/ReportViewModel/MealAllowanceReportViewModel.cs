using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class MealAllowanceReportViewModel
    {
        public List<MealAllowanceRowViewModel> Rows { get; set; }
    }

    /// <summary>An employee's days of the period with worked hours, those of them discounted by an absence whose reason discounts the meal allowance, and the days left that give the allowance.</summary>
    public class MealAllowanceRowViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public int WorkedDays { get; set; }
        public int DiscountedDays { get; set; }
        public int MealAllowanceDays { get; set; }
    }
}
