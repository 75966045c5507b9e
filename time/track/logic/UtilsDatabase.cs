using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataLayer.Repositories;
using time.track.utils;

namespace time.track.logic
{
    /// <summary>
    /// Database setup used by FormDatabase: connection test, creation, the installation scripts of
    /// DataLayer/Database and the database version (parameter DatabaseVersion). Methods returning int
    /// give a negative number on failure.
    /// </summary>
    public static class UtilsDatabase
    {
        /// <summary>Scripts by the type FormDatabase asks for: 0 the tables, 1 their data; the other types have none.</summary>
        private static readonly string[] Scripts = { "schema.sql", "seed.sql" };

        /// <summary>
        /// True only when "SELECT 1" runs. Any exception is logged as a warning and gives false, so
        /// a wrong connection string, an unreachable server and a refused login all look the same.
        /// </summary>
        public static bool TestSqlConnection(string connectionString)
        {
            try
            {
                // ToList reads the result inside the try, so a failure while reading is caught
                // here too.
                new GenericRepository(connectionString).QueryCustom<int>("SELECT 1").ToList();
                return true;
            }
            catch (Exception ex)
            {
                Shared.Log.Warn("TestSqlConnection: " + ex.Message);
                return false;
            }
        }

        public static bool CheckDatabaseExists(string connectionString, string databaseName)
        {
            // The database counts as existing only when it can be connected to and queried. A
            // login without access to it also gives false.
            return TestSqlConnection(connectionString + ";Initial Catalog=" + databaseName);
        }

        public static int CreateDatabase(string connectionString, string databaseName)
        {
            // Any ']' is removed so the name cannot close the bracketed identifier early; "a]b"
            // creates database "ab".
            return Run(connectionString, "CREATE DATABASE [" + databaseName.Replace("]", "") + "]");
        }

        /// <summary>Runs the type's script of the installation folder (its GO-separated batches); 0 when the type has none.</summary>
        public static int RunScripts(string connectionString, int type, string serverPath, string language, string databaseName)
        {
            // A type without a script gives 0, which is not a failure.
            if (type < 0 || type >= Scripts.Length)
                return 0;
            // The installation folder is looked up one level above serverPath.
            string file = Path.Combine(serverPath, "..", "DataLayer", "Database", Scripts[type]);
            if (!File.Exists(file))
            {
                Shared.Log.Error("Script not found: " + file);
                return -1;
            }
            int count = 0;
            // Splits on lines holding only GO, in any case. Blank batches are skipped, and each
            // batch runs on its own. The first failure stops the rest but leaves earlier batches
            // applied. Three batches give 3.
            foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
            {
                if (Run(connectionString, batch) < 0)
                    return -1;
                count++;
            }
            return count;
        }

        public static string GetDatabaseVersion(string connectionString)
        {
            try
            {
                // Gives "" when there is no row, the value is null or the query fails.
                return new GenericRepository(connectionString).QueryCustom<string>("SELECT value FROM Parameters WHERE name = 'DatabaseVersion'").FirstOrDefault() ?? "";
            }
            catch (Exception ex)
            {
                Shared.Log.Warn("GetDatabaseVersion: " + ex.Message);
                return "";
            }
        }

        public static int UpdateDatabaseVersion(string connectionString, string version)
        {
            var parameter = new { Version = version };
            var repository = new GenericRepository(connectionString);
            // The update runs first and the insert only when no row changed, so a repeat call does
            // not add a second DatabaseVersion row.
            if (repository.Execute("UPDATE Parameters SET value = @Version WHERE name = 'DatabaseVersion'", parameter) == 0)
                return repository.Execute("INSERT INTO Parameters (name, value) VALUES ('DatabaseVersion', @Version)", parameter);
            return 1;
        }

        /// <summary>Number of cloud accounts in the cloud database, -1 when it can't be read.</summary>
        public static int GetCloudClients(string connectionString)
        {
            try
            {
                // COUNT(*) always returns one row, so First has a value. Any failure, such as a
                // missing Accounts table, gives -1.
                return new GenericRepository(connectionString).QueryCustom<int>("SELECT COUNT(*) FROM Accounts").First();
            }
            catch (Exception ex)
            {
                Shared.Log.Warn("GetCloudClients: " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Gives what Execute returns, or -1 after logging the exception as an error.
        /// </summary>
        private static int Run(string connectionString, string sql)
        {
            try
            {
                return new GenericRepository(connectionString).Execute(sql);
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Database script failed", ex);
                return -1;
            }
        }
    }
}
