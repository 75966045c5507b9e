// Stand-in for SQL Server's ADO.NET provider (System.Data.SqlClient): takes a SQL Server connection
// string and the project's T-SQL, and runs it on the local PostgreSQL 15 (127.0.0.1) through Npgsql.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();
        public override DbConnection CreateConnection() => new SqlServerStandInConnection();
        public override DbCommand CreateCommand() => new SqlServerStandInCommand();
        /// <summary>
        /// Parameters are NpgsqlParameter objects, not SqlParameter, so SqlDbType and the other
        /// SqlClient-only members are not there.
        /// </summary>
        public override DbParameter CreateParameter() => new NpgsqlParameter();
    }

    public sealed class SqlServerStandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Pg = new NpgsqlConnection();
        string connectionString = "";

        public SqlServerStandInConnection() { }
        public SqlServerStandInConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>"Data Source=host[,port];Initial Catalog=db;..." -> 127.0.0.1:port (default 5433), database db (default postgres), user postgres.</summary>
        public static string ToPostgres(string sqlServer)
        {
            var cs = new DbConnectionStringBuilder { ConnectionString = sqlServer ?? "" };
            string source = Get(cs, "Data Source", "Server", "Address", "Addr", "Network Address") ?? "";
            int comma = source.IndexOf(',');
            var pg = new NpgsqlConnectionStringBuilder
            {
                Host = "127.0.0.1",
                Port = comma >= 0 && int.TryParse(source.Substring(comma + 1).Trim(), out int port) ? port : 5433,
                Database = (Get(cs, "Initial Catalog", "Database") ?? "postgres").ToLowerInvariant(),
                Username = "postgres",
                Enlist = false
            };
            return pg.ConnectionString;
        }

        static string Get(DbConnectionStringBuilder cs, params string[] keys)
        {
            foreach (var k in keys)
                if (cs.TryGetValue(k, out object v) && !string.IsNullOrWhiteSpace(v?.ToString())) return v.ToString();
            return null;
        }

        public override string ConnectionString
        {
            get => connectionString;
            set { connectionString = value ?? ""; Pg.ConnectionString = ToPostgres(value); }
        }
        public override string Database => Pg.Database;
        public override string DataSource => Pg.Host + "," + Pg.Port;
        public override string ServerVersion => Pg.ServerVersion;
        public override ConnectionState State => Pg.State;
        public override void Open() => Pg.Open();
        public override void Close() => Pg.Close();
        public override void ChangeDatabase(string databaseName) => Pg.ChangeDatabase(databaseName.ToLowerInvariant());
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new SqlServerStandInTransaction(this, Pg.BeginTransaction(isolationLevel));
        protected override DbCommand CreateDbCommand() => new SqlServerStandInCommand { Connection = this };
        protected override void Dispose(bool disposing) { if (disposing) Pg.Dispose(); base.Dispose(disposing); }
    }

    public sealed class SqlServerStandInTransaction : DbTransaction
    {
        readonly SqlServerStandInConnection connection;
        internal readonly NpgsqlTransaction Pg;
        internal SqlServerStandInTransaction(SqlServerStandInConnection connection, NpgsqlTransaction pg) { this.connection = connection; Pg = pg; }
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Pg.IsolationLevel;
        public override void Commit() => Pg.Commit();
        public override void Rollback() => Pg.Rollback();
        protected override void Dispose(bool disposing) { if (disposing) Pg.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Keeps the T-SQL text as given; rewrites it to PostgreSQL when it runs. Parameters are Npgsql's.</summary>
    public sealed class SqlServerStandInCommand : DbCommand
    {
        readonly NpgsqlCommand pg = new NpgsqlCommand();
        SqlServerStandInConnection connection;
        SqlServerStandInTransaction transaction;

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get => pg.CommandTimeout; set => pg.CommandTimeout = value; }
        public override CommandType CommandType { get => pg.CommandType; set => pg.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => pg.UpdatedRowSource; set => pg.UpdatedRowSource = value; }
        protected override DbConnection DbConnection
        {
            get => connection;
            set { connection = (SqlServerStandInConnection)value; pg.Connection = connection?.Pg; }
        }
        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set { transaction = (SqlServerStandInTransaction)value; pg.Transaction = transaction?.Pg; }
        }
        protected override DbParameterCollection DbParameterCollection => pg.Parameters;
        protected override DbParameter CreateDbParameter() => pg.CreateParameter();

        NpgsqlCommand Ready()
        {
            pg.CommandText = CommandType == CommandType.Text ? TSql.ToPostgres(CommandText) : CommandText.ToLowerInvariant();
            return pg;
        }
        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public override object ExecuteScalar() => Ready().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);
        /// <summary>
        /// Prepare does nothing here, whereas SqlCommand.Prepare creates a prepared statement on
        /// the server.
        /// </summary>
        public override void Prepare() { }
        public override void Cancel() => pg.Cancel();
        protected override void Dispose(bool disposing) { if (disposing) pg.Dispose(); base.Dispose(disposing); }
    }
}
