using time.track.logic;
using System.Data;

/// <summary>The base page's members in the forms the pages call them.</summary>
public partial class BasePageExtended
{
    public const string ALERT_WARNING = "warning";

    protected void SetSessionValue<T>(string key, T value) => SetSessionValue(key, (object)value);

    public Logic Logic => TimeTrackLogic?.Logic;

    public bool BrandConfig => TimeTrackLogic?.BrandConfig ?? false;

    public void ShowAlertBox(string message) => ShowAlertBox(message, "info", "");

    public void ShowAlertBox(string message, string alertType) => ShowAlertBox(message, alertType, "");

    public Logic logic => TimeTrackLogic?.Logic;

    public time.track.framework.Licence fLicence => TimeTrackLogic?.fLicence;

    protected static bool GetBool(object value, bool defaultValue = false) => SharedUtils.GetBool(value, defaultValue);

    protected static int GetInt(object value, int defaultValue = 0) => SharedUtils.GetInt(value, defaultValue);

    public void RefreshCostCenterTasksData(bool loadTasks) => RefreshCostCenterTasksData(loadTasks, false);

    public DataTable finalResult
    {
        get => GetSessionValue<DataTable>("finalResult");
        set => SetSessionValue("finalResult", value);
    }
}
