using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.Web.Data;

public partial class BasePageExtended
{
    /// <summary>The folder of the pictures, where the logic reloads its parameters from.</summary>
    protected string PicturesPath => TimeTrackLogic.PicturesPath;

    /// <summary>ValidateRequiredFields for callers that name the grid sender and the text message.</summary>
    public static void ValidateRequiredFields(object sender, ASPxDataValidationEventArgs e, IEnumerable<string> fieldNames, string message) =>
        ValidateRequiredFields((ASPxGridView)sender, e, fieldNames, message);
}
