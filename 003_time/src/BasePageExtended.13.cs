/// <summary>The base page's members in the forms the absence and vacation pages call them.</summary>
public partial class BasePageExtended
{
    public DataLayer.Sql.DbMethods DbMethods => TimeTrackLogic?.Logic?.DbMethods;
}
