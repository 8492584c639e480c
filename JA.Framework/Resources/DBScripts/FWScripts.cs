/*
 * Installs PostgreSQL databases from SQL scripts kept as embedded resources. Register loads
 * matching resources into one static sorted map, which LastVersion and InstallSP then read, so
 * assemblies must be registered first. ExistsDatabase and CreateDatabase work through the postgres
 * database before InstallSP opens the target one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using JA.Framework.DAL;
using Npgsql;

namespace JA.Framework.Resources.DBScripts
{
    /// <summary>
    /// Creates the application's database and runs into it the registered database scripts:
    /// embedded resources named "V{version}.{name}.sql", in name order.
    /// </summary>
    public static class FWScripts
    {
        private static readonly SortedDictionary<string, string> _scripts = new SortedDictionary<string, string>();
        /// <summary>
        /// "V3.Tables.sql" matches, with version 3 in group 1; a name that does not start with V
        /// and digits is ignored.
        /// </summary>
        private static readonly Regex _scriptName = new Regex(@"^V(\d+)\..*\.sql$");

        /// <summary>Registers the database scripts that assembly holds.</summary>
        public static void Register(Assembly assembly)
        {
            foreach (string name in assembly.GetManifestResourceNames())
                if (_scriptName.IsMatch(name))
                    using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                        _scripts[name] = reader.ReadToEnd();
        }

        public static int LastVersion
        {
            get
            {
                // Starting at 0 makes an empty registry report version 0; scripts V1 and V3 give
                // 3.
                int last = 0;
                foreach (string name in _scripts.Keys)
                    last = Math.Max(last, Version(name));
                return last;
            }
        }

        private static int Version(string scriptName)
        {
            return int.Parse(_scriptName.Match(scriptName).Groups[1].Value);
        }

        public static bool ExistsDatabase(string name)
        {
            using (NpgsqlConnection connection = Database.Open("postgres"))
                return Database.Command(connection, "SELECT 1 FROM pg_database WHERE datname = @p0", name).ExecuteScalar() != null;
        }

        public static void CreateDatabase(string name)
        {
            // A database name cannot be a query parameter, so it is quoted as an identifier with
            // inner quotes doubled: my"db becomes "my""db".
            using (NpgsqlConnection connection = Database.Open("postgres"))
                Database.Command(connection, "CREATE DATABASE \"" + name.Replace("\"", "\"\"") + "\"").ExecuteNonQuery();
        }

        /// <summary>Runs into database name every registered script whose version is at most version.</summary>
        public static void InstallSP(string name, int version)
        {
            // Scripts run one command each, in key order, on a single connection; nothing records
            // which already ran, so each call runs every qualifying script again.
            using (NpgsqlConnection connection = Database.Open(name))
                foreach (KeyValuePair<string, string> script in _scripts)
                    if (Version(script.Key) <= version)
                        Database.Command(connection, script.Value).ExecuteNonQuery();
        }
    }
}
