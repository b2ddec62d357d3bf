/*
 * Plain record of a log file's ID, last write time and size.
 */
using System;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public class LogFile
    {
        public string ID;
        public DateTime LastWritten;
        public long Size;
    }
}
