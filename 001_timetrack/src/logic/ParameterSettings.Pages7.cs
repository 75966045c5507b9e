namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public string PortalPasswordRegex { get; set; } = "";
    }
}
