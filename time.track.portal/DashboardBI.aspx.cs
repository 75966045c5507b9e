/*
 * Shows stored dashboards in a DevExpress web dashboard control in viewer-only mode. The dashboard
 * XML files are read from a folder for the current client, which is created and filled from
 * generic templates the first time it is needed. The page also registers a fixed set of SQL data
 * sources, all bound to the connection name "timeConnectionString".
 * CustomConnectionStringsProvider resolves that name to the application database, so each data
 * source and the provider must use the same name.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.DashboardWeb;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Web;
using System.Data.SqlClient;
using time.track.utils;
using System.IO;

public partial class DashboardBI : BasePageExtended
{
    protected Panel MainPanel;
    protected ASPxDashboard ASPxDashboard1;

    /// <summary>
    /// The access check runs first, so a user who fails it gets no breadcrumb and no dashboard
    /// configuration.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
        {
            return;
        }

        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
        }

        // This runs on every request, including callbacks and postbacks, so the control gets its
        // storage, provider and data sources again each time.
        ConfigureDashboard();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText("Dashboard avançado", string.Empty);
        SetActiveMenuItems("DashboardBI", "DashboardBI");
    }

    /// <summary>
    /// Copies only the .xml files at the top level of the generic templates folder and overwrites
    /// any file of the same name. It is called only when the client folder is newly created, so
    /// templates added to the generic folder later do not reach folders that already exist.
    /// </summary>
    private void CopyGenericTemplatesToClientFolder(string clientTemplatePath)
    {
        const string sourceFilesPath = "~/DashboardBI/GenericTemplates/";
        foreach (var sourceFile in Directory.GetFiles(Server.MapPath(sourceFilesPath), "*.xml"))
        {
            var destinationFile = Path.Combine(clientTemplatePath, Path.GetFileName(sourceFile));
            File.Copy(sourceFile, destinationFile, true);
        }
    }

    private void ConfigureDashboard()
    {
        // With no client id, every such user shares the ClientTemplates root. Otherwise each
        // client gets its own subfolder, for example ClientTemplates/ACME/ for client id "ACME".
        var clientTemplatePath = string.IsNullOrEmpty(TimeTrackLogic.Logic.ClientId)
            ? Server.MapPath("~/DashboardBI/ClientTemplates/")
            : Server.MapPath($"~/DashboardBI/ClientTemplates/{TimeTrackLogic.Logic.ClientId}/");

        // The copy happens only when the folder is missing. An existing but empty client folder is
        // not filled again.
        if (!Directory.Exists(clientTemplatePath))
        {
            Directory.CreateDirectory(clientTemplatePath);
            CopyGenericTemplatesToClientFolder(clientTemplatePath);
        }

        // Dashboards are loaded from files in the client folder, so the templates copied above are
        // what the viewer lists.
        var storage = new DashboardFileStorage(clientTemplatePath);
        ASPxDashboard1.SetDashboardStorage(storage);
        ASPxDashboard1.AllowExecutingCustomSql = true;
        ASPxDashboard1.EnableCustomSql = true;
        // Viewer-only mode shows the stored dashboards with no way to open the designer, so this
        // page reads templates and does not edit them.
        ASPxDashboard1.WorkingMode = WorkingMode.ViewerOnly;
        // The provider is built from the application database connection string on each request,
        // so a change to that string takes effect on the next request.
        ASPxDashboard1.SetConnectionStringsProvider(new CustomConnectionStringsProvider(TimeTrackLogic.Logic.Database.ConnectionString));

        var dataSourceStorage = new DataSourceInMemoryStorage();

        // Each source follows the same pattern: a display name, the shared connection name, one
        // query named like the source, and registration under a fixed id serialized as XML. The
        // connection name must match the key the provider accepts, or resolving it throws.
        var movements = new DevExpress.DashboardCommon.DashboardSqlDataSource("Movimentos", "timeConnectionString");
        // Only this query sets an order, newest Date first. The other queries return rows in
        // whatever order the database gives.
        var movementsQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardMovements")
            .SelectAllColumnsFromTable()
            .SortBy("Date", System.ComponentModel.ListSortDirection.Descending)
            .Build("Movimentos");
        movements.Queries.Add(movementsQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardMovements", movements.SaveToXml());

        var zoneMovements = new DevExpress.DashboardCommon.DashboardSqlDataSource("Zona dos movimentos", "timeConnectionString");
        var zoneMovementsQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardZoneMovements")
            .SelectAllColumnsFromTable()
            .Build("Zona dos movimentos");
        zoneMovements.Queries.Add(zoneMovementsQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardZoneMovements", zoneMovements.SaveToXml());

        var statistics = new DevExpress.DashboardCommon.DashboardSqlDataSource("Estatísticas", "timeConnectionString");
        var statisticsQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardStatistics")
            .SelectAllColumnsFromTable()
            .Build("Estatísticas");
        statistics.Queries.Add(statisticsQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardStatistics", statistics.SaveToXml());

        var warnings = new DevExpress.DashboardCommon.DashboardSqlDataSource("Avisos", "timeConnectionString");
        var warningsQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardWarnings")
            .SelectAllColumnsFromTable()
            .Build("Avisos");
        warnings.Queries.Add(warningsQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardWarnings", warnings.SaveToXml());

        var communications = new DevExpress.DashboardCommon.DashboardSqlDataSource("Comunicações", "timeConnectionString");
        var communicationsQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardCommunications")
            .SelectAllColumnsFromTable()
            .Build("Comunicações");
        communications.Queries.Add(communicationsQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardCommunications", communications.SaveToXml());

        var devices = new DevExpress.DashboardCommon.DashboardSqlDataSource("Terminais", "timeConnectionString");
        var devicesQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("Devices")
            .SelectAllColumnsFromTable()
            .Build("Terminais");
        devices.Queries.Add(devicesQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardDevices", devices.SaveToXml());

        var occupationDevice = new DevExpress.DashboardCommon.DashboardSqlDataSource("Ocupação Terminais", "timeConnectionString");
        var occupationDeviceQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardOccupationDevice")
            .SelectAllColumnsFromTable()
            .Build("Ocupação Terminais");
        occupationDevice.Queries.Add(occupationDeviceQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardOccupationDevice", occupationDevice.SaveToXml());

        var occupationZone = new DevExpress.DashboardCommon.DashboardSqlDataSource("Ocupação Zonas", "timeConnectionString");
        var occupationZoneQuery = DevExpress.DataAccess.Sql.SelectQueryFluentBuilder
            .AddTable("DashboardOccupationZone")
            .SelectAllColumnsFromTable()
            .Build("Ocupação Zonas");
        occupationZone.Queries.Add(occupationZoneQuery);
        dataSourceStorage.RegisterDataSource("sqlDashboardOccupationZone", occupationZone.SaveToXml());

        // This source has only the connection and no query.
        var database = new DevExpress.DashboardCommon.DashboardSqlDataSource("Base de dados", "timeConnectionString");
        dataSourceStorage.RegisterDataSource("sqlDataSource", database.SaveToXml());

        ASPxDashboard1.SetDataSourceStorage(dataSourceStorage);
    }
}

/// <summary>
/// Offers exactly one connection, "timeConnectionString", and turns the stored connection string
/// into DevExpress connection parameters.
/// </summary>
public class CustomConnectionStringsProvider : IDataSourceWizardConnectionStringsProvider
{
    private readonly string _connectionString;

    public CustomConnectionStringsProvider(string connectionString)
    {
        _connectionString = connectionString;
    }

    public Dictionary<string, string> GetConnectionDescriptions()
    {
        // The value is the label shown for the connection. The key must equal the name used by the
        // data sources.
        return new Dictionary<string, string> { { "timeConnectionString", "Ligação base de dados" } };
    }

    /// <summary>
    /// Splits the connection string with SqlConnectionStringBuilder. For example, "Data
    /// Source=srv;Initial Catalog=db;User ID=u;Password=p" gives server srv, database db and the
    /// user u with its password. The authorization type is always SqlServer, so integrated-security
    /// settings in the source string are not carried over.
    /// </summary>
    public DataConnectionParametersBase GetDataConnectionParameters(string name)
    {
        if (name == "timeConnectionString")
        {
            var sqlBuilder = new SqlConnectionStringBuilder(_connectionString);
            return new MsSqlConnectionParameters(
            sqlBuilder.DataSource,
            sqlBuilder.InitialCatalog,
            sqlBuilder.UserID,
            sqlBuilder.Password,
            MsSqlAuthorizationType.SqlServer);
        }

        // Any other connection name ends here with an exception rather than a null result.
        throw new Exception("Connection string não encontrada.");
    }
}
