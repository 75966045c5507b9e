using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using time.track.resources.Resources.Localization;
using TimeLogic;

/// <summary>
/// The pages' master: the menu, with the active items the page put in the session
/// (BasePageExtended.SetActiveMenuItems), and the breadcrumb (UpdateBreadcrumbText).
/// </summary>
public partial class Site : MasterPage
{
    public string BreadcrumbParent { get; set; }
    public string BreadcrumbChild { get; set; }

    private class MenuItem
    {
        public string Parent, Id, Url;
        public Func<string> Text;
        public Guid? Function;
    }

    /// <summary>The menu's groups, by the parent ids the pages give SetActiveMenuItems, in menu order.</summary>
    private static readonly Tuple<string, Func<string>>[] Parents =
    {
        Tuple.Create<string, Func<string>>("Home", () => Resx.Home),
        Tuple.Create<string, Func<string>>("ParentEmployees", () => Resx.Employees),
        Tuple.Create<string, Func<string>>("ParentTime", () => Resx.Time),
        Tuple.Create<string, Func<string>>("ParentAbsencesVacations", () => Resx.AbsencesVacations),
        Tuple.Create<string, Func<string>>("ParentSchedules", () => Resx.Schedules),
        Tuple.Create<string, Func<string>>("ParentReports", () => Resx.Reports),
        Tuple.Create<string, Func<string>>("ParentAccessControl", () => Resx.AccessManagement),
        Tuple.Create<string, Func<string>>("ParentVisitors", () => Resx.Visitors),
        Tuple.Create<string, Func<string>>("ParentSport", () => Resx.Sport),
        Tuple.Create<string, Func<string>>("ParentCountPeople", () => Resx.CountEntriesExits),
        Tuple.Create<string, Func<string>>("ParentTaskManagement", () => Resx.TaskManagement),
        Tuple.Create<string, Func<string>>("ParentTelework", () => Resx.Telework),
        Tuple.Create<string, Func<string>>("ParentTemperature", () => Resx.Temperature),
        Tuple.Create<string, Func<string>>("ParentDevices", () => Resx.Devices),
        Tuple.Create<string, Func<string>>("ParentMessages", () => Resx.Messages),
        Tuple.Create<string, Func<string>>("ParentImportExport", () => Resx.ImportExport),
        Tuple.Create<string, Func<string>>("ParentAuxiliaryTables", () => Resx.AuxiliaryTables),
        Tuple.Create<string, Func<string>>("ParentSettings", () => Resx.Settings),
        Tuple.Create<string, Func<string>>("DashboardBI", () => Resx.Dashboard),
    };

    /// <summary>The pages of each group; an item is shown when the logged user's role holds its function (none: always).</summary>
    private static readonly MenuItem[] Items =
    {
        new MenuItem { Parent = "Home", Id = "Home", Text = () => Resx.Home, Url = "~/Common/DashboardStack.aspx" },
        new MenuItem { Parent = "ParentSchedules", Id = "DailyPlans", Text = () => Resx.DailyPlans, Url = "~/Schedules/ScheduleList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalSchedulesRead },
        new MenuItem { Parent = "ParentSchedules", Id = "ScheduleSequenceList", Text = () => Resx.SequentialScales, Url = "~/SequentialScales/ScheduleSequenceList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConsultSequentialScales },
        new MenuItem { Parent = "ParentSettings", Id = "Buzzer", Text = () => Resx.Buzzer, Url = "~/Configurations/AlarmList.aspx", Function = time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerRead },
        new MenuItem { Parent = "ParentSettings", Id = "ChangePassword", Text = () => Resx.ChangePassword, Url = "~/Common/EditAcount.aspx" },
    };

    protected string MenuHtml()
    {
        var logic = (Session["timeTrackLogic"] as TimeTrack)?.Logic;
        string activeParent = Session["ActiveParentMenuItemId"] as string, activeChild = Session["ActiveChildMenuItemId"] as string;
        var html = new System.Text.StringBuilder();
        foreach (var parent in Parents)
        {
            var items = Items.Where(i => i.Parent == parent.Item1 && (!i.Function.HasValue || logic?.FunctionExists(i.Function.Value) == true)).ToList();
            if (items.Count == 0) continue;
            string active = parent.Item1 == activeParent ? " class=\"active\"" : "";
            if (items.Count == 1 && items[0].Id == parent.Item1)
            {
                html.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", active, ResolveUrl(items[0].Url), HttpUtility.HtmlEncode(items[0].Text()));
                continue;
            }
            html.AppendFormat("<li{0}><span>{1}</span><ul>", active, HttpUtility.HtmlEncode(parent.Item2()));
            foreach (var item in items)
                html.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", item.Parent == activeParent && item.Id == activeChild ? " class=\"active\"" : "",
                    ResolveUrl(item.Url), HttpUtility.HtmlEncode(item.Text()));
            html.Append("</ul></li>");
        }
        return html.ToString();
    }
}
