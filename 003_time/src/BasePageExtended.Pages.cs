using time.track.logic;

/// <summary>The base page's members in the forms the pages call them.</summary>
public partial class BasePageExtended
{
    public const string ALERT_WARNING = "warning";

    public Logic Logic => TimeTrackLogic?.Logic;

    public bool BrandConfig => TimeTrackLogic?.BrandConfig ?? false;

    public void ShowAlertBox(string message) => ShowAlertBox(message, "info", "");

    public void ShowAlertBox(string message, string alertType) => ShowAlertBox(message, alertType, "");
}
