/*
 * Registers bundled ODBC drivers for the current user. InitRegistryDSN maps each driver key to a
 * DLL file name. For every pair it creates or opens HKCU\Software\ODBC\ODBC.INI\Garvovex-<key> and
 * sets its Driver value to the full DLL path under a Drivers folder beside the executing assembly.
 * InitEnvironment overrides the base hook with an empty body.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.SDK.Common.Services;
using Microsoft.Win32;

namespace Garvovex.Connectors.Odbc.Services
{
    public sealed class OdbcEnvironmentManager : EnvironmentManager
    {
        public override void InitEnvironment()
        {
        }

        /// <summary>
        /// Writes a "Garvovex-&lt;driver&gt;" entry under HKCU\Software\ODBC\ODBC.INI for each bundled
        /// driver, pointing at the DLL in the Drivers folder next to this assembly.
        /// </summary>
        private static void InitRegistryDSN()
        {
            // The Garvovex- prefix added below matches the one GetDriverName adds, so "oracle"
            // becomes the entry "Garvovex-oracle"; several keys share one DLL name.
            var redshiftDlls = new Dictionary<string, string>()
            {
                { "apache-hive", "Q8SQLS27.DLL"},
                { "btrieve", "Q8BTR27.DLL"},
                { "dbase", "Q8DBF27.DLL"},
                { "foxpro", "Q8DBF27.DLL"},
                { "greenplum", "Q8gplm27.dll"},
                { "impala", "Q8IMPALA27.DLL"},
                { "informix", "Q8IFCL27.DLL"},
                { "mssql", "Q8SQLS27.DLL"},
                { "mysql", "Q8MYSQL27.dll"},
                { "oracle", "Q8ORA27.DLL"},
                { "postgres", "Q8PSQL27.DLL"},
                { "teradata", "Q8TERA27.DLL"},
                { "text", "Q8TXT27.dll"},
            };

            var dir = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + @"\Drivers\";

            // CreateSubKey opens an existing key or creates it, so running this again rewrites the
            // same Driver values rather than failing.
            using (var HKCU = Registry.CurrentUser.CreateSubKey("Software"))
            using (var odbc = HKCU.CreateSubKey("ODBC"))
            using (var odbcInit = odbc.CreateSubKey("ODBC.INI"))

            {
                foreach (var item in redshiftDlls)
                {
                    using (var tempKey = odbcInit.CreateSubKey("Garvovex-" + item.Key))
                    {
                        tempKey.SetValue("Driver", dir + item.Value);
                    }
                }
            }
        }
    }
}
