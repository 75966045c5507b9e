using time.track.logic;

/// <summary>The base page's members in the forms the access and task pages call them.</summary>
public partial class BasePageExtended
{
    public Logic logic => TimeTrackLogic?.Logic;

    public time.track.framework.Licence fLicence => TimeTrackLogic?.fLicence;

    protected static bool GetBool(object value, bool defaultValue = false) => SharedUtils.GetBool(value, defaultValue);

    protected static int GetInt(object value, int defaultValue = 0) => SharedUtils.GetInt(value, defaultValue);

    public void RefreshCostCenterTasksData(bool loadTasks) => RefreshCostCenterTasksData(loadTasks, false);
}
