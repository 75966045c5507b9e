namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public bool RequiredMaterialRequestOptions { get; set; }
        public bool OnlyAppearWarningsCreatedAndSentToEmployee { get; set; }
        public bool EmployeesOnlyEditWarningsCreatedByThem { get; set; }
    }
}
