/*
 * Database driver kinds known to the connector; UNKNOWN is zero, so an unset value defaults to it,
 * and the others count up from one.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using System.Data.OleDb;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.Odbc.DataContracts;
using System.Data.Odbc;
using Garvovex.Connectors.Odbc.Services;

namespace Garvovex.Connectors.Odbc
{
    internal enum DriverType
    {
        UNKNOWN = 0,
        MSSQL,
        POSTGRES,
        MYSQL,
        GBQ
    };
}
