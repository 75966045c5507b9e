using System.Data;

public partial class BasePageExtended
{
    public DataTable finalResult
    {
        get => GetSessionValue<DataTable>("finalResult");
        set => SetSessionValue("finalResult", value);
    }
}
