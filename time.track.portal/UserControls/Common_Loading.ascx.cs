/// <summary>A loading indicator shown while the page posts back (markup only).</summary>
public class Common_Loading : System.Web.UI.UserControl
{
}
