namespace time.track.logic
{
    /// <summary>The licensed application version of a client (set from the licence).</summary>
    public class Version
    {
        public enum VersionType
        {
            Normal,
            Block,
            Blocked
        }

        public string AppVersionName { get; set; }
        public VersionType AppVersionType { get; set; }
    }
}
