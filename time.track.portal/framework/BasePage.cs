using log4net;

namespace time.track.framework
{
    /// <summary>The portal's base page, below BasePageExtended: the page log.</summary>
    public class BasePage : System.Web.UI.Page
    {
        protected static ILog Log => time.track.utils.Shared.Log;
    }
}
