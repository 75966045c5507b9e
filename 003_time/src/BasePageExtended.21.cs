using System;

public partial class BasePageExtended
{
    /// <summary>
    /// A page reached through web.config's urlMappings renders its form's action as the bare page, without the query
    /// string it was opened with; the form posts back to the URL it was asked by, so the postback keeps its query values.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (Form != null && Request.RawUrl.Contains("?") && Request.RawUrl.Split('?')[0] != Request.CurrentExecutionFilePath)
            Form.Action = Request.RawUrl;
    }
}
