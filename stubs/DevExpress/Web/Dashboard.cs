// Stand-in for the DevExpress web controls: ASPxDashboard (viewer of the dashboards in a folder) and the data source types it is given.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Xml.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Web;
using DevExpress.Web;

namespace DevExpress.DataAccess.ConnectionParameters
{
    public abstract class DataConnectionParametersBase { }
    public enum MsSqlAuthorizationType { Windows, SqlServer }

    public class MsSqlConnectionParameters : DataConnectionParametersBase
    {
        public MsSqlConnectionParameters(string serverName, string databaseName, string userName, string password, MsSqlAuthorizationType authorizationType)
        {
            ServerName = serverName; DatabaseName = databaseName; UserName = userName; Password = password; AuthorizationType = authorizationType;
        }
        public string ServerName { get; }
        public string DatabaseName { get; }
        public string UserName { get; }
        public string Password { get; }
        public MsSqlAuthorizationType AuthorizationType { get; }
    }
}

namespace DevExpress.DataAccess.Web
{
    public interface IDataSourceWizardConnectionStringsProvider
    {
        Dictionary<string, string> GetConnectionDescriptions();
        DataConnectionParametersBase GetDataConnectionParameters(string name);
    }
}

namespace DevExpress.DataAccess.Sql
{
    public abstract class SqlQuery
    {
        public string Name { get; set; }
        internal abstract XElement ToXml();
    }

    /// <summary>SELECT * FROM a table, optionally sorted.</summary>
    public class SelectQuery : SqlQuery
    {
        internal string Table;
        internal List<KeyValuePair<string, ListSortDirection>> Sorting = new List<KeyValuePair<string, ListSortDirection>>();
        internal override XElement ToXml() => new XElement("Query", new XAttribute("Name", Name ?? ""), new XAttribute("Table", Table),
            Sorting.Select(s => new XElement("Sorting", new XAttribute("Column", s.Key), new XAttribute("Direction", s.Value))));
    }

    public class SelectQueryFluentBuilder
    {
        readonly SelectQuery query = new SelectQuery();
        public static SelectQueryFluentBuilder AddTable(string tableName)
        {
            var b = new SelectQueryFluentBuilder();
            b.query.Table = tableName;
            return b;
        }
        /// <summary>
        /// This records nothing in the stub, so a built query serializes only its table and
        /// sorting; in DevExpress this step adds every column of the table to the query.
        /// </summary>
        public SelectQueryFluentBuilder SelectAllColumnsFromTable() => this;
        public SelectQueryFluentBuilder SortBy(string columnName, ListSortDirection direction)
        {
            query.Sorting.Add(new KeyValuePair<string, ListSortDirection>(columnName, direction));
            return this;
        }
        public SelectQuery Build(string queryName)
        {
            query.Name = queryName;
            return query;
        }
    }
}

namespace DevExpress.DashboardCommon
{
    public class DashboardSqlDataSource
    {
        public DashboardSqlDataSource(string name, string connectionName) { Name = name; ConnectionName = connectionName; }
        public string Name { get; set; }
        public string ConnectionName { get; set; }
        public List<SqlQuery> Queries { get; } = new List<SqlQuery>();
        public XElement SaveToXml() => new XElement("SqlDataSource", new XAttribute("Name", Name ?? ""),
            new XElement("Connection", new XAttribute("Name", ConnectionName ?? "")), Queries.Select(q => q.ToXml()));
    }
}

namespace DevExpress.DashboardWeb
{
    public enum WorkingMode { Designer, Viewer, ViewerOnly }

    /// <summary>Dashboards stored as XML files in a folder; the id is the file name without extension.</summary>
    public class DashboardFileStorage
    {
        public DashboardFileStorage(string workingDirectory) { WorkingDirectory = workingDirectory; }
        public string WorkingDirectory { get; }
        internal string[] Ids => Directory.Exists(WorkingDirectory)
            ? Directory.GetFiles(WorkingDirectory, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToArray() : new string[0];
        internal XDocument Load(string id) => XDocument.Load(Path.Combine(WorkingDirectory, id + ".xml"));
    }

    public class DataSourceInMemoryStorage
    {
        readonly Dictionary<string, XElement> sources = new Dictionary<string, XElement>();
        public void RegisterDataSource(string dataSourceID, XElement dataSourceXml) => sources[dataSourceID] = dataSourceXml;
        public IEnumerable<string> GetDataSourcesID() => sources.Keys;
        public XElement GetDataSourceXml(string dataSourceID) => sources.TryGetValue(dataSourceID, out var x) ? x : null;
    }

    /// <summary>
    /// Lists the stored dashboards and shows the chosen one: its title, its items and the data sources
    /// they use, as registered with SetDataSourceStorage.
    /// </summary>
    public class ASPxDashboard : ASPxWebControl, IPostBackDataHandler
    {
        DashboardFileStorage storage;
        DataSourceInMemoryStorage dataSources;
        IDataSourceWizardConnectionStringsProvider connections;

        /// <summary>
        /// The custom SQL flags and WorkingMode are stored but never read here, since this stub
        /// always renders a plain picker and item list; in DevExpress, WorkingMode chooses between
        /// the dashboard designer and the viewer.
        /// </summary>
        public bool AllowExecutingCustomSql { get; set; }
        public bool EnableCustomSql { get; set; }
        public WorkingMode WorkingMode { get; set; }
        public string InitialDashboardId { get => ViewState["id"] as string; set => ViewState["id"] = value; }

        public void SetDashboardStorage(DashboardFileStorage storage) => this.storage = storage;
        public void SetDataSourceStorage(DataSourceInMemoryStorage storage) => dataSources = storage;
        public void SetConnectionStringsProvider(IDataSourceWizardConnectionStringsProvider provider) => connections = provider;

        protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Page?.RegisterRequiresPostBack(this); }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            var id = post[UniqueID];
            if (id == null || id == InitialDashboardId) return false;
            InitialDashboardId = id;
            return true;
        }

        public void RaisePostDataChangedEvent() { }

        /// <summary>
        /// This writes a select of dashboard ids and a list of the current dashboard's items with
        /// their data source names, in place of the interactive client-side dashboard that
        /// DevExpress renders. An id not in storage falls back to the first id.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter w)
        {
            var ids = storage?.Ids ?? new string[0];
            var current = ids.Contains(InitialDashboardId) ? InitialDashboardId : ids.FirstOrDefault();
            w.Write("<select name=\"" + UniqueID + "\" onchange=\"" + WebHelpers.Enc(PostBackRef("")) + "\">");
            foreach (var id in ids) w.Write("<option" + (id == current ? " selected=\"selected\"" : "") + ">" + WebHelpers.Enc(id) + "</option>");
            w.Write("</select>");
            if (current == null) return;
            var doc = storage.Load(current).Root;
            var title = doc?.Element("Title")?.Attribute("Text")?.Value ?? current;
            w.Write("<h3>" + WebHelpers.Enc(title) + "</h3><ul>");
            foreach (var item in doc?.Element("Items")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                var ds = item.Attribute("DataSource")?.Value;
                var src = ds == null ? null : dataSources?.GetDataSourceXml(ds);
                var conn = src?.Element("Connection")?.Attribute("Name")?.Value;
                var described = conn != null && connections?.GetConnectionDescriptions().ContainsKey(conn) == true;
                w.Write("<li>" + WebHelpers.Enc(item.Attribute("Name")?.Value ?? item.Name.LocalName)
                    + (src == null ? "" : " (" + WebHelpers.Enc(src.Attribute("Name")?.Value) + (described ? ": " + WebHelpers.Enc(connections.GetConnectionDescriptions()[conn]) : "") + ")") + "</li>");
            }
            w.Write("</ul>");
        }
    }
}
