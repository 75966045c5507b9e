/*
 * Maps entity classes to tables by reflection and runs all SQL through Dapper, opening a new
 * connection on each call. Table, Key, Columns and NotDeleted turn a type into pieces of SQL,
 * which Get, GetAll, Insert, Update and Delete put together. The other methods run SQL written by
 * their callers. Calls share no connection or transaction.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using time.track.Attributes;
using time.track.utils;

namespace DataLayer.Repositories
{
    /// <summary>
    /// Runs SQL with Dapper over a connection from DbProviderFactories (appSetting "DbProviderName",
    /// default System.Data.SqlClient). Tables come from [TableName], keys from [Key].
    /// </summary>
    public class GenericRepository
    {
        public string ConnectionString { get; }

        public GenericRepository(string connectionString)
        {
            ConnectionString = connectionString;
        }

        private IDbConnection Connection()
        {
            // The provider name is read from appSettings on every call. The connection is returned
            // closed, and Dapper opens and closes it around each command.
            DbConnection connection = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["DbProviderName"] ?? "System.Data.SqlClient").CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }

        public static string Table(Type type) => type.GetCustomAttribute<TableNameAttribute>()?.Name ?? type.Name;

        /// <summary>
        /// First throws when no property carries [Key], so every entity type used here needs one.
        /// </summary>
        private static PropertyInfo Key(Type type) => type.GetProperties().First(p => p.IsDefined(typeof(KeyAttribute)));

        // Writable, mapped properties of simple type: the table's columns.
        private static List<PropertyInfo> Columns(Type type) => type.GetProperties()
            .Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(NotMappedAttribute))
                && (p.PropertyType.IsValueType || p.PropertyType == typeof(string) || p.PropertyType == typeof(byte[])))
            .ToList();

        /// <summary>
        /// Only a DeletedAt property on the type decides this; types without it also see
        /// soft-deleted rows.
        /// </summary>
        private static string NotDeleted(Type type) => type.GetProperty("DeletedAt") != null ? " AND DeletedAt IS NULL" : "";

        public T Get<T>(Guid id)
        {
            using (IDbConnection db = Connection())
                return db.QueryFirstOrDefault<T>($"SELECT * FROM {Table(typeof(T))} WHERE {Key(typeof(T)).Name} = @Id{NotDeleted(typeof(T))}", new { Id = id });
        }

        public IEnumerable<T> GetAll<T>()
        {
            // "WHERE 1 = 1" lets NotDeleted's leading " AND" be appended unchanged.
            using (IDbConnection db = Connection())
                return db.Query<T>($"SELECT * FROM {Table(typeof(T))} WHERE 1 = 1{NotDeleted(typeof(T))}");
        }

        public IEnumerable<T> QueryCustom<T>(string sql, object param = null)
        {
            // Dapper buffers Query results by default, so the rows are read before the using block
            // disposes the connection.
            using (IDbConnection db = Connection())
                return db.Query<T>(sql, param);
        }

        public IEnumerable<T> QueryMultipleObjects<T>(string sql, Type[] types, Func<object[], T> map, object param, string splitOn)
        {
            using (IDbConnection db = Connection())
                return db.Query(sql, types, map, param, splitOn: splitOn);
        }

        /// <summary>The rows as a DataTable, read by column name.</summary>
        public DataTable QueryDataTable(string sql, object param = null)
        {
            DataTable table = new DataTable();
            using (IDbConnection db = Connection())
            using (IDataReader reader = db.ExecuteReader(sql, param))
                table.Load(reader);
            return table;
        }

        public int Execute(string sql, object param = null)
        {
            using (IDbConnection db = Connection())
                return db.Execute(sql, param);
        }

        /// <summary>Inserts the row; an empty Guid key gets a new Guid first.</summary>
        public bool Insert<T>(T entity)
        {
            PropertyInfo key = Key(typeof(T));
            // The key is set on the caller's entity before the columns are read, so the new Guid
            // is inserted and the caller can see it afterwards.
            if (key.PropertyType == typeof(Guid) && (Guid)key.GetValue(entity) == Guid.Empty)
                key.SetValue(entity, Guid.NewGuid());

            List<PropertyInfo> columns = Columns(typeof(T));
            // Both lists come from the same columns, so they pair up: properties Id and Name give
            // "(Id, Name) VALUES (@Id, @Name)".
            string sql = $"INSERT INTO {Table(typeof(T))} ({string.Join(", ", columns.Select(c => c.Name))}) VALUES ({string.Join(", ", columns.Select(c => "@" + c.Name))})";
            return Execute(sql, entity) > 0;
        }

        /// <summary>Updates every column of the row by its key, stamping UpdatedAt.</summary>
        public bool Update<T>(T entity)
        {
            // UpdatedAt is stamped first so that, when it is a column, the SET below writes the
            // new time.
            typeof(T).GetProperty("UpdatedAt")?.SetValue(entity, DateTime.Now);
            PropertyInfo key = Key(typeof(T));
            // The key stays out of SET: properties Id and Name give "SET Name = @Name WHERE Id =
            // @Id".
            IEnumerable<string> sets = Columns(typeof(T)).Where(c => c.Name != key.Name).Select(c => c.Name + " = @" + c.Name);
            return Execute($"UPDATE {Table(typeof(T))} SET {string.Join(", ", sets)} WHERE {key.Name} = @{key.Name}", entity) > 0;
        }

        /// <summary>Soft delete: stamps DeletedAt on the row with this key.</summary>
        public bool Delete<T>(Guid id)
        {
            // The row stays in the table; Get and GetAll hide it only if the type has a DeletedAt
            // property.
            return Execute($"UPDATE {Table(typeof(T))} SET DeletedAt = @Now WHERE {Key(typeof(T)).Name} = @Id", new { Now = DateTime.Now, Id = id }) > 0;
        }

        /// <summary>
        /// Runs an update (or soft delete) over the rows queryBack selects; false when it fails.
        /// </summary>
        public bool UpdateDeleteCustom(string queryUpdate, string keyName, string tableName, string queryBack)
        {
            try
            {
                // Only queryUpdate runs and its row count is ignored, so true means only that no
                // exception was raised.
                Execute(queryUpdate);
                return true;
            }
            catch (Exception ex)
            {
                Shared.Log.Error($"UpdateDeleteCustom {tableName}", ex);
                return false;
            }
        }
    }
}
