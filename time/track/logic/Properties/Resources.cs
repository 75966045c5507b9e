namespace time.track.logic.Properties
{
    /// <summary>Images of the logic assembly's reports.</summary>
    internal static class Resources
    {
        /// <summary>Default header logo: none; the reports show the company logo when one is set.</summary>
        internal static System.Drawing.Image report_logo => null;
    }
}
