namespace time.track.logic.Reporting
{
    /// <summary>Base of the report builders: the logic they read from.</summary>
    public abstract class ReportBase
    {
        protected readonly Logic pLogic;

        protected ReportBase(Logic logic)
        {
            pLogic = logic;
        }
    }
}
