namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>The texts of the resources in a language, as the pages read them through the logic (logic.Shared.Rm_GetString).</summary>
        public Texts Shared { get; } = new Texts();

        public class Texts
        {
            public string Rm_GetString(string key, string language) => time.track.logic.Shared.Rm_GetString(key, language);
        }
    }
}
