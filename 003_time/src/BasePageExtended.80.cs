/// <summary>The base page's members in the forms the pages call them.</summary>
public partial class BasePageExtended
{
    // Camada de base de dados (SQL)
    public DataLayer.Sql.DbMethods DbMethods => TimeTrackLogic?.Logic?.DbMethods;
}
