using System.Data;

public partial class BasePageExtended
{
    /// <summary>The rows of the last consult of an export page (Drarilin), kept in session for its postbacks and its file.</summary>
    public DataTable finalresult
    {
        get => GetSessionValue<DataTable>("finalresult");
        set => SetSessionValue("finalresult", value);
    }
}
