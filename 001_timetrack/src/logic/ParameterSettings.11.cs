namespace time.track.logic
{
    public partial class ParameterSettings
    {
        /// <summary>Hour packages are approved when they are made (the company's default).</summary>
        public bool HoursPackageAutomaticallyApproved { get; set; }
    }
}
