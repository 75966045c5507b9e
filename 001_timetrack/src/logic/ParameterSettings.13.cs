namespace time.track.logic
{
    public partial class ParameterSettings
    {
        /// <summary>Days after an absence's start within which a user limited to their own data may still create or edit it (0: no limit).</summary>
        public int NumberDaysToJustifyAbsences { get; set; }
    }
}
