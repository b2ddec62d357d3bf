/*
 * Keeps the DataTable passed to WriteTable after making its column names compatible, so a
 * connection test can inspect it.
 */
using System.Data;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	internal class TestConnectionTableWriter : ITableWriter
	{
		private readonly IQwcLogger _logger;
		public DataTable Table { get; private set; }

		public TestConnectionTableWriter(IQwcLogger logger)
		{
			_logger = logger;
		}

		public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
		{
			TableWriterHelper.EnsureColumnNamesGarvovexCompatible(dt);
			// Each call replaces Table, so only the most recent table is kept.
			Table = dt;
			_logger.Trace(this, $"{nameof(WriteTable)}: complete.");
			return true;
		}
	}
}
