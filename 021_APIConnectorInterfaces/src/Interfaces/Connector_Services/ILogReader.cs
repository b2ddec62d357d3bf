/*
 * Lists log files, and reads or deletes one by its string ID.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface ILogReader
    {
        IEnumerable<LogFile> GetIDs();
        string GetContents(string id);

        void Delete(string id);
    }
}
