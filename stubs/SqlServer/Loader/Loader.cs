// Part of the SQL Server stand-in: `mono SqlServerStandIn.Loader.exe "<SQL Server connection string>" file.sql ...`
// creates the database if it is missing and then runs each file's GO-separated batches through the stand-in.
// With the database already there it does nothing.
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using SqlServerStandIn;

static class Loader
{
    // What SQL Server does by itself and PostgreSQL does not: compare/assign a bit (boolean) with 1/0
    // and read a uniqueidentifier from text.
    const string Compat = @"
CREATE FUNCTION bool_int_eq(boolean, integer) RETURNS boolean IMMUTABLE LANGUAGE sql AS 'SELECT $1 = ($2 <> 0)';
CREATE FUNCTION int_bool_eq(integer, boolean) RETURNS boolean IMMUTABLE LANGUAGE sql AS 'SELECT $2 = ($1 <> 0)';
CREATE FUNCTION bool_int_ne(boolean, integer) RETURNS boolean IMMUTABLE LANGUAGE sql AS 'SELECT $1 <> ($2 <> 0)';
CREATE FUNCTION int_bool_ne(integer, boolean) RETURNS boolean IMMUTABLE LANGUAGE sql AS 'SELECT $2 <> ($1 <> 0)';
CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_int_eq);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = int_bool_eq);
CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_int_ne);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = int_bool_ne);
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
CREATE CAST (text AS uuid) WITH INOUT AS IMPLICIT;";

    static int Main(string[] args)
    {
        var target = new DbConnectionStringBuilder { ConnectionString = args[0] };
        string name = (target.TryGetValue("Initial Catalog", out object db) || target.TryGetValue("Database", out db) ? db.ToString() : "timetrack").ToLowerInvariant();
        // Compat goes into template1, so that every database made later (also by the portal's CREATE DATABASE) has it.
        target["Initial Catalog"] = "template1";
        using (var template = new SqlServerStandInConnection(target.ConnectionString))
        {
            template.Open();
            if (Run(template, "SELECT COUNT(*) FROM pg_proc WHERE proname = @Name", "bool_int_eq") is long c && c == 0)
                Run(template, Compat, null);
        }
        Npgsql.NpgsqlConnection.ClearAllPools(); // CREATE DATABASE copies template1 only when nobody is connected to it
        target["Initial Catalog"] = "postgres";
        using (var server = new SqlServerStandInConnection(target.ConnectionString))
        {
            server.Open();
            if (Run(server, "SELECT COUNT(*) FROM pg_database WHERE datname = @Name", name) is long n && n > 0)
            {
                Console.WriteLine($"database {name} is there: nothing loaded");
                return 0;
            }
            Run(server, $"CREATE DATABASE {name}", null);
        }
        try
        {
            using (var cn = new SqlServerStandInConnection(args[0]))
            {
                cn.Open();
                for (int f = 1; f < args.Length; f++)
                {
                    foreach (string batch in Regex.Split(File.ReadAllText(args[f]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim().Length > 0) Run(cn, batch, null);
                    Console.WriteLine($"loaded {args[f]}");
                }
            }
        }
        catch
        {
            // A half-loaded database is dropped, so that the next start loads it again.
            Npgsql.NpgsqlConnection.ClearAllPools();
            using (var server = new SqlServerStandInConnection(target.ConnectionString))
            {
                server.Open();
                Run(server, $"DROP DATABASE {name}", null);
            }
            throw;
        }
        return 0;
    }

    static object Run(DbConnection cn, string sql, string name)
    {
        using (var cmd = cn.CreateCommand())
        {
            cmd.CommandText = sql;
            if (name != null)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "Name";
                p.Value = name;
                cmd.Parameters.Add(p);
            }
            return cmd.ExecuteScalar();
        }
    }
}
