/*
 * Lists request types. Unset and Default are aliases of Single, value 0, so an unset field reads
 * as Single.
 */
using APIConnectorInterfaces.Tables_and_Data;
using System;
using System.Threading.Tasks;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public enum eRequestType
    {
        Single, 
        Sync,
        Parallel,
        Batch,
        Auto,
        Unset = Single,
        Default = Single
    }
}
