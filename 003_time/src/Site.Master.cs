using System;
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

    /// <summary>Menu items: id, text, url; shown when the logged user's role holds the function (null: always).</summary>
    private static readonly Tuple<string, Func<string>, string, Guid?>[] MenuItems =
    {
        Tuple.Create<string, Func<string>, string, Guid?>("Home", () => Resx.Home, "~/Common/DashboardStack.aspx", null),
    };

    protected string MenuHtml()
    {
        var logic = (Session["timeTrackLogic"] as TimeTrack)?.Logic;
        string active = Session["ActiveParentMenuItemId"] as string;
        var html = new System.Text.StringBuilder();
        foreach (var item in MenuItems)
        {
            if (item.Item4.HasValue && logic?.FunctionExists(item.Item4.Value) != true) continue;
            html.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", item.Item1 == active ? " class=\"active\"" : "",
                ResolveUrl(item.Item3), HttpUtility.HtmlEncode(item.Item2()));
        }
        return html.ToString();
    }
}
