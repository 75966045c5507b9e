namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>The shared utilities as the pages reach them through the logic (logic.Utils.RandomString).</summary>
        public Utilities Utils { get; } = new Utilities();

        public class Utilities
        {
            public string RandomString(int length) => time.track.logic.Utils.RandomString(length);
        }
    }
}
