<%@ Application Language="C#" %>
<script runat="server">
    // Under Mono the urlMappings of web.config rewrite the path without its query string: put it back.
    void Application_BeginRequest(object sender, EventArgs e)
    {
        string raw = Request.RawUrl;
        int query = raw.IndexOf('?');
        if (query >= 0 && Request.Url.Query.Length == 0)
            Context.RewritePath(Request.Path, string.Empty, raw.Substring(query + 1));
    }
</script>
