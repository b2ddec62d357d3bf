/*
 * Runs an ODBC source query and streams its result rows into a BlockingCollection that a consumer
 * drains, raising a metadata event with the column layout before any row is added. Read opens or
 * reuses a connection, retrying some connection errors, then picks one of two paths. One is an
 * OdbcDataReader path that converts values column by column. The other is a bulk path through
 * NativeOdbcReader that can group rows into RowBatch objects. Static defaults come from
 * environment variables and can be overridden per connection. CancelAsync, the row limit and
 * CompleteAdding by the consumer all stop the read loops, and Read always completes the
 * collection. PreviewData is a separate path that returns the first rows as strings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using OdbcWrapper;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.Odbc.Services.ConnectionCacheService;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc
{
	/// <summary>
	/// Holds the state of one read: the query, the services it needs, one cancellation source and
	/// the timings and counts that are logged when the read ends.
	/// </summary>
	public class OdbcConnectorDataReader : IConnectorSourceDataReader, IEmbeddedMetadata
	{
		// Default config settings
		private static int _bulkFetchSize = 50;
		/// <summary>
		/// These statics are shared by every instance in the process; LoadDefaultConfig overwrites
		/// them, and connection properties can override them per read.
		/// </summary>
		private static bool _columnMode = true;
		private static int _rowBatchSize = 1;
		private static bool _forceBulkReader = false;
		private static bool _disableBulkReader = false;

		private readonly OdbcSourceQueryDescriptor _sourceQueryDescriptor;
		private readonly IConnectorMetadataService _connectorMetadataService;
		private readonly IFileManager _fileManager;
		private readonly CancellationTokenSource _cancellationTokenSource;
		private readonly IConnectionCacheService _connectionCacheService;

		/// <summary>
		/// Set once a metadata event has been raised, so the finally block in Read can raise a
		/// fallback event with an empty table only when none was sent.
		/// </summary>
		private bool _metadataLoaded;
		private int _columnCount;
		/// <summary>
		/// Set when a read loop stops through cancellation or a completed collection; Read then
		/// does not call Close on a non-cached connection and does not report an error.
		/// </summary>
		private bool _cancelled;
		/// <summary>
		/// Row count and timings filled in by whichever read path ran; they are only reported in
		/// the datareader-end log entry.
		/// </summary>
		private Int64 _totalRows;
		private TimeSpan _queryTime;
		private TimeSpan _dataFetchTime;
		private TimeSpan _dataBuildTime;
		private TimeSpan _dataAddTime;

		/// <summary>
		/// Reads the static defaults from environment variables. A value that is missing or not an
		/// integer leaves the current default in place, while an integer outside its range resets
		/// it to the built-in value.
		/// </summary>
		public static void LoadDefaultConfig()
		{
			string bulkFetchSizeValue = Environment.GetEnvironmentVariable("BULK_FETCH_SIZE");
			string rowBatchSizeValue = Environment.GetEnvironmentVariable("ROW_BATCH_SIZE");

			if (!string.IsNullOrWhiteSpace(bulkFetchSizeValue) && int.TryParse(bulkFetchSizeValue, out int bulkFetchSizeIntValue))
			{
				// Example: BULK_FETCH_SIZE=2000 is above 1000, so the size becomes 50;
				// BULK_FETCH_SIZE=200 is kept.
				_bulkFetchSize = (bulkFetchSizeIntValue > 0 && bulkFetchSizeIntValue <= 1000) ? bulkFetchSizeIntValue : 50;
			}

			if (!string.IsNullOrWhiteSpace(rowBatchSizeValue) && int.TryParse(rowBatchSizeValue, out int rowBatchSizeIntValue))
			{
				// This runs after the fetch size is set, so it checks against the new value.
				// Example: fetch size 20 and ROW_BATCH_SIZE=30 fails the check and gives 1;
				// ROW_BATCH_SIZE=10 is kept.
				_rowBatchSize = (rowBatchSizeIntValue <= _bulkFetchSize && rowBatchSizeIntValue >= 1 && rowBatchSizeIntValue <= 50) ? rowBatchSizeIntValue : 1;
			}
			_columnMode = OdbcConnectorUtils.GetBooleanEnvironmentVariable("BULK_FETCH_COLUMN_MODE", _columnMode);
			_forceBulkReader = OdbcConnectorUtils.GetBooleanEnvironmentVariable("FORCE_BULK_READER", _forceBulkReader);
			_disableBulkReader = OdbcConnectorUtils.GetBooleanEnvironmentVariable("DISABLE_BULK_READER", _disableBulkReader);
		}

		public OdbcConnectorDataReader(ISourceConnection connection, SourceQueryDescriptor sourceQueryDescriptor,
			IConnectorMetadataService connectorMetadataService, IFileManager fileManager, IConnectionCacheService connectionCacheService)
		{
			// A direct cast, so any descriptor that is not an OdbcSourceQueryDescriptor throws
			// InvalidCastException here.
			_sourceQueryDescriptor = (OdbcSourceQueryDescriptor)sourceQueryDescriptor;
			_connectorMetadataService = connectorMetadataService;
			_fileManager = fileManager;
			_connectionCacheService = connectionCacheService;
			SourceConnection = connection;
			_cancellationTokenSource = new CancellationTokenSource();
		}

		public ISourceConnection SourceConnection { get; private set; }

		public Exception ReadException { get; private set; }

		public bool IsConnectAndSelectValid { get; private set; }

		/// <summary>
		/// Command timeout from the odbcQueryCommandTimeout connection property. A missing or
		/// non-integer value gives 30, which OdbcCommand reads as seconds.
		/// </summary>
		private int GetTimeout()
		{
			var commandTimeout = SourceConnection.ConnectionProperties.GetConnectionPropertyByMetadataTag("odbcQueryCommandTimeout");
			int timeOut;
			if (commandTimeout == null || !int.TryParse(commandTimeout.Value, out timeOut))
			{
				timeOut = 30;
			}
			return timeOut;
		}

		/// <summary>
		/// Fills sourceDataRows and returns without throwing for errors raised inside its try
		/// block; those are stored in ReadException instead. Whatever happens, the finally block
		/// completes the collection, so the consumer's enumeration ends.
		/// </summary>
		public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext callContext, GetDataOptions getDataOptions)
		{
			using (new OdbcImpersonationContext(SourceConnection.ConnectionProperties as OdbcConnectionProperties, callContext))
			{
				// With this flag, connections come from the cache service and are marked busy
				// while in use and free afterwards, rather than being created and closed here.
				bool useCache = FeatureFlagsResolver.HasFeatureFlag(callContext, FeatureFlags.DC_ODBC_CONNECTION_CACHE) == true;

				// -1 means no row limit. The read loops compare the limit only after a row has
				// been counted, so a limit of 0 is never matched.
				long rowLimit = getDataOptions?.RowLimit ?? -1;

				OdbcConnection connection = null;
				// First throws if no property is named driver. This line runs before the try
				// block, so such an error leaves Read directly.
				var driver = SourceConnection.ConnectionProperties.PropertiesList.First(p => p.Name == "driver").Value;
				OdbcConnectorUtils.LogSQLStatement(_sourceQueryDescriptor.SourceQueryText, driver, callContext);
				var sourceConnection = SourceConnection as OdbcConnectorSourceConnection;
				bool fileManagerAcquired = false;
				// If the source connection is already connected, its native connection is reused,
				// and it is neither opened nor closed here.
				bool isConnected = sourceConnection != null && sourceConnection.IsConnected;
				try
				{
					if (!isConnected)
					{
						// File tracking starts before the connection string is built; the flag set
						// just after it tells the finally block to call Release.
						_fileManager.StartTracking(SourceConnection.ConnectionProperties as OdbcConnectionProperties);
						string conString = (SourceConnection as OdbcConnectorSourceConnection).GetConnectionString();
						fileManagerAcquired = true;
						ODBCLogger.Debug("ODBCConnectorDataReader Start using file manager");
						if (useCache)
						{
							connection = _connectionCacheService.GetConnection(conString, callContext.AppId, callContext.EngineSessionId);
							_connectionCacheService.MakeBusy(connection);
						}
						else
						{
							connection = new OdbcConnection(conString);
						}

						// Allows at most three open attempts. The counter drops before each
						// attempt (2, 1, 0), and only a retryable error with a counter above zero
						// leads to another try.
						int i = 3;
						while (true)
						{
							// Checked at the top of each attempt, so CancelAsync during the
							// 2-second sleep stops the retries before the next open.
							if (_cancellationTokenSource.IsCancellationRequested)
							{
								return;
							}
							try
							{
								i--;
								// A connection taken from the cache may already be open, so it is
								// used without calling Open.
								if (connection.State != ConnectionState.Open)
								{
									ODBCLogger.Info($"Connection Open Attempt Number: {i} ", callContext);
									connection.Open();
								}
								else
								{
									ODBCLogger.Info($"Connection already opened: {i}", callContext);
								}

								// Connection opened successfully. Break out of the while loop
								// to avoid extra wait on the last try.
								break;
							}
							catch (OdbcException oe)
							{
								// We've got a timeout exception when connecting over ODBC to MS SQL server.
								// Let's try to re-establish the connection a couple of times before failing.
								// In the meantime it seems IWA connection tends to fail a lot.

								// [08001] is Named Pipes Provider: Could not open a connection to SQL Server
								// [08S01] is possible connection reset
								if (oe.Message.Contains("[08001]") || oe.Message.Contains("[08S01] [Garvovex][SqlServer]"))
								{
									// The failed connection is removed from the cache before it is
									// freed, so the same broken connection cannot be handed out
									// again.
									if (useCache)
									{
										this._connectionCacheService.RemoveConnection(connection);
										this._connectionCacheService.MakeFree(connection);
									}
									else
									{
										connection.Dispose();
									}

									connection = null;
									// A replacement connection is only created when another
									// attempt remains; on the last failure the connection stays
									// null and the error is rethrown.
									if (i > 0)
									{
										Thread.Sleep(2000);
										if (useCache)
										{
											connection = _connectionCacheService.GetConnection(conString, callContext.AppId, callContext.EngineSessionId);
											this._connectionCacheService.MakeBusy(connection);
										}
										else
										{
											connection = new OdbcConnection(conString);
										}

										ODBCLogger.Warn($"Sql Exception: {oe.Message}, Number of tries {i}", callContext);
									}
									else
									{
										ODBCLogger.Error("out of attempts, quit open connection", callContext);
										throw;
									}
								}
								else
								{
									throw;
								}
							}
							catch (Exception e)
							{
								// Only non-ODBC errors reach this handler, because a throw inside
								// the OdbcException catch does not pass through a sibling catch.
								ODBCLogger.Error("Exception occured while opening connection: ", callContext, e);
								throw;
							}
						}
					}
					else
					{
						// Use existing connection
						connection = SourceConnection.NativeConnection as OdbcConnection;
					}

					var commandTimeout = GetTimeout();
					// DISABLE_BULK_READER wins over everything. FORCE_BULK_READER comes next, and
					// otherwise the useBulkReader connection property decides, defaulting to
					// false.
					var isBulkReader = !_disableBulkReader &&
					                       (_forceBulkReader ||
					                        ConnectionPropertiesUtils.GetBoolPropertyValue(SourceConnection.ConnectionProperties,
						                        "useBulkReader", _forceBulkReader));

					var detailsBefore = new Dictionary<string, string>();
					detailsBefore.Add("BulkReader", isBulkReader.ToString());
					detailsBefore.Add("QueryTimeout", commandTimeout.ToString());

					// The driver type is derived here from the driver property value; the other
					// paths derive it from the property set key.
					var readerConfig = GetReaderConfig(GetDriverKey(driver));

					if (isBulkReader)
					{
						detailsBefore.Add("BulkFetchSize", readerConfig.FetchSize.ToString());
						detailsBefore.Add("ColumnMode", readerConfig.ColumnMode.ToString());
						detailsBefore.Add("RowBatchSize", _rowBatchSize.ToString());
					}

					ODBCLogger.Info("datareader-start", callContext, detailsBefore);

					var stopwatch = Stopwatch.StartNew();

					if (isBulkReader)
					{
						// The long limit is narrowed to int; -1 stays -1.
						ReadUsingNativeReader(connection, sourceDataRows, callContext, (int)rowLimit, readerConfig);
					}
					else
					{
						ReadUsingOdbcReader(connection, sourceDataRows, callContext, commandTimeout, (int)rowLimit);
					}

					stopwatch.Stop();

					var detailsAfter = new Dictionary<string, string>();
					detailsAfter.Add("BulkReader", isBulkReader.ToString());
					detailsAfter.Add("QueryTime", _queryTime.ToString());
					detailsAfter.Add("TotalTime", stopwatch.Elapsed.ToString());
					detailsAfter.Add("Cancelled", _cancelled.ToString());
					detailsAfter.Add("RowCount", _totalRows.ToString());
					detailsAfter.Add("ColumnCount", _columnCount.ToString());

					if (isBulkReader)
					{
						detailsAfter.Add("TotalFetchTime", _dataFetchTime.ToString());
						detailsAfter.Add("BulkFetchSize", readerConfig.FetchSize.ToString());
						detailsAfter.Add("ColumnMode", readerConfig.ColumnMode.ToString());
						detailsAfter.Add("RowBatchSize", _rowBatchSize.ToString());
					}

					ODBCLogger.Info("datareader-end", callContext, detailsAfter);
				}
				catch (OdbcException odbcEx)
				{
					// An ODBC error thrown after CancelAsync, for example by the cancelled
					// command, counts as cancellation and leaves ReadException unset.
					if (_cancellationTokenSource.IsCancellationRequested)
					{
						_cancelled = true;
					}
					else
					{
						ODBCLogger.Error(LocalizableResources.OdbcConnectorDataReader_Read_Error_processing_data_, callContext, odbcEx);
						ReadException = new SourceDataReadException(LocalizableResources.OdbcConnectorDataReader_Read_Error_reading_data, odbcEx.GetBaseException());
					}
				}
				catch (Exception e)
				{
					ODBCLogger.Error(LocalizableResources.OdbcConnectorDataReader_Read_Error_processing_data_, callContext, e);
					ReadException = new SourceDataReadException(LocalizableResources.OdbcConnectorDataReader_Read_Error_reading_data, e.GetBaseException());
				}
				finally
				{
					ODBCLogger.Debug($"ODBCConnectorDataReader Releasing file manager {fileManagerAcquired}, in finally");
					// Release is paired with StartTracking and happens only when this call started
					// tracking, not when an existing connection was reused.
					if (fileManagerAcquired)
					{
						_fileManager.Release();
						fileManagerAcquired = false;
					}

					// Ensures a listener gets a metadata event even when the query failed before
					// any metadata was sent.
					if (!_metadataLoaded)
					{
						OnOnMetadataReadComplete(new MetadataReadCompleteEventArgs(new TableInfo("", new List<string>()), callContext));
					}

					// Don't close the connection if we came from connector_runtime, the rest service will take care of closing the connection
					if (!isConnected && connection != null)
					{
						// Don't close the connection if we've come this far because of cancellation.
						// It seems to cause issues in the cancelled exchanges if we do call close.
						if (useCache)
						{
							_connectionCacheService.MakeFree(connection);
						}
						else
						{
							// After cancellation the connection is left open on the non-cached
							// path; the comment above gives the reason.
							if (!_cancelled)
							{
								connection.Close();
							}
						}
					}

					try
					{
						// The consumer may already have disposed the collection, so that exception
						// is ignored.
						sourceDataRows.CompleteAdding();
					}
					catch (ObjectDisposedException) { }

					ODBCLogger.Debug("CompleteAdding");
				}
			}
		}

		/// <summary>
		/// Runs the query with OdbcCommand and converts each value through a per-column delegate.
		/// The delegates are chosen once from the column type names and the driver type taken from
		/// the connection set key.
		/// </summary>
		private void ReadUsingOdbcReader(OdbcConnection connection, BlockingCollection<object[]> sourceDataRows, EngineCallContext callContext, int timeOut, int rowLimit)
		{
			var unsupportedColumnTypes = OdbcConnectorMetadataHelper.GetUnsupportedColumnTypes(OdbcConnectorMetadataHelper.GetCustomMetadata(_connectorMetadataService, SourceConnection.ConnectionProperties.SetKey));
			var command = new OdbcCommand(_sourceQueryDescriptor.SourceQueryText, connection);
			command.CommandTimeout = timeOut;
			string driverKey = SourceConnection.ConnectionProperties.SetKey;
			DriverType driverType = GetDriverKey(driverKey);
			var useDecimalType = driverType == DriverType.GBQ;
			ODBCLogger.Info($"Command Settings: useDecimalType={useDecimalType}", callContext);
			var stopwatch = Stopwatch.StartNew();
			// CancelAsync cancels the running command through this registration; the finally block
			// disposes the registration so it cannot fire after the command is done.
			var cancelCallback = _cancellationTokenSource.Token.Register(command.Cancel);
			try
			{
				using (var reader = command.ExecuteReader())
				{
					stopwatch.Stop();
					_queryTime = stopwatch.Elapsed;
					// Set once the query has executed. It is cleared again only if an unsupported
					// column type is found.
					IsConnectAndSelectValid = true;
					ODBCLogger.Info("Command Execution finished", callContext);

					// The query still runs, so its validity is checked, but no rows are read; a
					// placeholder table with one empty field is announced instead.
					if (_sourceQueryDescriptor.SkipLoading)
					{
						var tableInfo = new TableInfo("__skip_loading", new List<string>(), new List<FieldInfo>{new FieldInfo("__empty_field", "")}, null, null);
						OnOnMetadataReadComplete(new MetadataReadCompleteEventArgs(tableInfo, callContext));
						_metadataLoaded = true;

						return;
					}
					else
					{
						for (var i = 0; i < reader.FieldCount; ++i)
						{
							// Type names are split into word tokens and each token is checked.
							// Example: "timestamp with time zone" is checked as timestamp, with,
							// time and zone. The exception thrown here reaches the catch in Read
							// and ends up in ReadException.
							foreach (Match match in Regex.Matches(reader.GetDataTypeName(i), @"\w+"))
							{
								if (unsupportedColumnTypes.Contains(match.Value))
								{
									var columnName = reader.GetName(i);
									var message = string.Format(LocalizableResources.OdbcConnectorDataReader_Read_Column_type___0______1___column__is_not_supported_by_the_connector_, match.Value, columnName);
									IsConnectAndSelectValid = false;
									throw new Exception(message);
								}
							}
						}
					}

					try
					{
						ODBCLogger.Info("Loading Metadata", callContext);
						var tableInfo = PrepareTableInfo(reader, callContext);

						OnOnMetadataReadComplete(new MetadataReadCompleteEventArgs(tableInfo, callContext));
						_metadataLoaded = true;

						_columnCount = reader.FieldCount;

						// Choosing the converter once per column keeps the type switch out of the
						// per-row loop.
						var dataProviders = new Func<OdbcDataReader, int, object>[reader.FieldCount];

						for (var i = 0; i < reader.FieldCount; ++i)
						{
							var typeName = reader.GetDataTypeName(i).ToLower();


							switch (typeName)
							{
								case "number":
								case "numeric":
								case "decimal":
								{
									// For GBQ, numeric values are read with GetDecimal and then
									// converted to double, so both branches return doubles.
									if (useDecimalType)
									{
										dataProviders[i] = GetDecimal;
									}
									else
									{
										dataProviders[i] = GetDouble;
									}
									break;
								}
								case "integer":
									dataProviders[i] = GetInt64;
									break;
								case "bit":
								{
									if (driverType == DriverType.MYSQL)
									{
										dataProviders[i] = GetBitAsInt64;
									}
									// support for generic PostgreSQL binary types
									else if (driverType == DriverType.POSTGRES)
									{
										dataProviders[i] = GetBitAsString;
									}
									else
									{
										dataProviders[i] = GetValueDefault;
									}
									break;
								}
								case "bytes":
									dataProviders[i] = GetBytesString;
									break;
								default:
									dataProviders[i] = GetValueDefault;
									break;
							}
						}

						ODBCLogger.Info("Start loading data", callContext);
						Int64 rowCount = 0;
						// Each row is a fresh array because the consumer may hold on to earlier
						// rows. Add blocks while the collection is full and throws when the token
						// is cancelled.
						while (reader.Read())
						{
							var row = new object[reader.FieldCount];

							for (var i = 0; i < reader.FieldCount; ++i)
							{
								row[i] = dataProviders[i](reader, i);
							}

							sourceDataRows.Add(row, _cancellationTokenSource.Token);

							rowCount++;
							// Example: with a limit of 100, the 100th row is added and then the
							// loop stops, so exactly 100 rows are sent.
							if (rowLimit != -1)
							{
								if (rowLimit == rowCount)
								{
									ODBCLogger.Info($"Row limit hit: {rowLimit}", callContext);

									break;
								}
							}
						}

						_totalRows = rowCount;
						ODBCLogger.Info("Finish loading data", callContext);
					}
					catch (InvalidOperationException)
					{
						// Thrown when dataTable.Read detects we've requested CompleteAdding.
						ODBCLogger.Debug(
							"DataSourceReader: sourceDataRows collection has been marked as complete with regards to additions. Stopping reading.");
						// Adding after the consumer called CompleteAdding lands here; the command
						// is cancelled so the server stops producing rows.
						command.Cancel();
						_cancelled = true;
					}
					catch (OperationCanceledException)
					{
						ODBCLogger.Debug("DataSourceReader: dataReader.Read() loop canceled.");
						command.Cancel();
						_cancelled = true;
					}

					ODBCLogger.Debug("DataSourceReader: dataReader.Read() loop done.");
				}
			}
			finally
			{
				cancelCallback.Dispose();
			}
		}



		/// <summary>
		/// Bulk path: NativeOdbcReader fetches rows in blocks configured by readerConfig. Rows are
		/// sent one by one or grouped into RowBatch objects, and the outer finally block always
		/// records counts and timings and releases the reader.
		/// </summary>
		private void ReadUsingNativeReader(OdbcConnection connection, BlockingCollection<object[]> sourceDataRows, EngineCallContext callContext,
			int rowLimit, BulkReaderConfig readerConfig)
		{
			OdbcConnectorMetadataHelper.GetUnsupportedColumnTypes(OdbcConnectorMetadataHelper.GetCustomMetadata(_connectorMetadataService, SourceConnection.ConnectionProperties.SetKey));

			Int64 rowCount = 0;
			var sw = System.Diagnostics.Stopwatch.StartNew();
			var reader = new NativeOdbcReader(connection, callContext);
			reader.Config = readerConfig;

			// The connection property rowBatchSize overrides the static default. Unlike the
			// environment value, it is only capped by the fetch size in the next step.
			var rowBatchSize = ConnectionPropertiesUtils.GetIntPropertyValue(SourceConnection.ConnectionProperties, "rowBatchSize", _rowBatchSize);

			// Example: a fetch size of 20 and a rowBatchSize of 50 give batches of 20.
			if (readerConfig.FetchSize < rowBatchSize)
			{
				rowBatchSize = readerConfig.FetchSize;
			}

			try
			{
				// Lets CancelAsync cancel the native reader while a query or fetch is running.
				var cancelCallback = _cancellationTokenSource.Token.Register(reader.Cancel);
				try
				{
					reader.ExecuteQuery(_sourceQueryDescriptor.SourceQueryText);

					IsConnectAndSelectValid = true;

					if (_sourceQueryDescriptor.SkipLoading)
					{
						var skipTableInfo = new TableInfo("__skip_loading", new List<string>(), new List<FieldInfo>{new FieldInfo("__empty_field", "")}, null, null);
						OnOnMetadataReadComplete(new MetadataReadCompleteEventArgs(skipTableInfo, callContext));
						_metadataLoaded = true;

						ODBCLogger.Debug("NativeOdbcReader: dataReader closed.");
						return;
					}

					//  Set columns
					var columns = reader.ColumnInfos;

					var qvxFields = new List<FieldInfo>();
					foreach (var column in columns)
					{
						qvxFields.Add(new FieldInfo(column.Name, "QueryResult", column.TypeName));
					}

					var tableInfo = new TableInfo("QueryResult", null);
					tableInfo.SetFields(qvxFields);

					OnOnMetadataReadComplete(new MetadataReadCompleteEventArgs(tableInfo, callContext));
					_metadataLoaded = true;

					_columnCount = columns.Length;

					try
					{
						var dataBatch = new RowBatch(rowBatchSize);

						while (reader.Read())
						{
							var row = reader.GetDataRow();

							// With a batch size of 1, rows are sent as plain arrays. Otherwise
							// each item is a one-element array that wraps a RowBatch, and the
							// consumer must recognise that form.
							if (rowBatchSize == 1)
							{
								sourceDataRows.Add(row, _cancellationTokenSource.Token);
							}
							else
							{
								((List<object[]>)dataBatch.Rows).Add(row);

								// Example: batch size 10 and 25 rows send full batches after rows
								// 10 and 20; the remaining 5 are sent after the loop.
								if (((List<object[]>)dataBatch.Rows).Count == rowBatchSize)
								{
									var dataBatchRow = new object[] { dataBatch };
									sourceDataRows.Add(dataBatchRow, _cancellationTokenSource.Token);
									dataBatch = new RowBatch(rowBatchSize);
								}
							}

							rowCount++;

							if (rowLimit != -1)
							{
								if (rowLimit == rowCount)
								{
									ODBCLogger.Info("Row limit hit: " + rowLimit, callContext);
									break;
								}
							}
						}

						// Sends a final partial batch. When the batch size is 1 this batch stays
						// empty, so nothing extra is sent.
						if (((List<object[]>)dataBatch.Rows).Count > 0)
						{
							var dataBatchRow = new object[] { dataBatch };
							sourceDataRows.Add(dataBatchRow, _cancellationTokenSource.Token);
						}

						_totalRows = rowCount;
					}
					catch (InvalidOperationException)
					{
						// Thrown when dataTable.Read detects we've requested CompleteAdding.
						ODBCLogger.Debug("NativeOdbcReader: sourceDataRows collection has been marked as complete with regards to additions. Stopping reading.");
						reader.Cancel();
						_cancelled = true;
					}
					catch (OperationCanceledException)
					{
						ODBCLogger.Debug("NativeOdbcReader: dataReader.Read() loop canceled.");
						reader.Cancel();
						_cancelled = true;
					}

					ODBCLogger.Debug("NativeOdbcReader: dataReader.Read() loop done.");
				}
				finally
				{
					cancelCallback.Dispose();
				}

				ODBCLogger.Debug("NativeOdbcReader: dataReader closed.");
			}
			finally
			{
				sw.Stop();

				// Assigned again in finally so the count of rows already sent is kept even when an
				// exception cut the loop short.
				_totalRows = rowCount;

				reader.Release();

				_queryTime = reader.QueryTime;
				_dataFetchTime = reader.TotalFetchTime;
				_dataBuildTime = reader.TotalBuildTime;
			}
		}

		/// <summary>
		/// Builds the bulk reader settings. Each one comes from a connection property and falls
		/// back to a static default or a fixed value. Bit values are read as UInt64 only for MySQL.
		/// </summary>
		private BulkReaderConfig GetReaderConfig(DriverType driverType)
		{
			var readerConfig = new BulkReaderConfig
			{
				Timeout = GetTimeout(),

				ColumnMode = ConnectionPropertiesUtils.GetBoolPropertyValue(SourceConnection.ConnectionProperties, "bulkFetchColumnMode", _columnMode),

				FetchSize = ConnectionPropertiesUtils.GetIntPropertyValue(SourceConnection.ConnectionProperties, "bulkFetchSize", _bulkFetchSize),

				MaxStringLength = ConnectionPropertiesUtils.GetIntPropertyValue(SourceConnection.ConnectionProperties, "maxStringLength", 4096),

				MaxTotalBufferSize = ConnectionPropertiesUtils.GetMegabytesDataSizePropertyValue(SourceConnection.ConnectionProperties, "maxTotalBufferSize",
					4096 * 1024),

				MaxFieldBufferSize = ConnectionPropertiesUtils.GetKilobytesDataSizePropertyValue(SourceConnection.ConnectionProperties, "maxFieldBufferSize",
					16384),

				GetBitAsUInt64 = driverType == DriverType.MYSQL,
			};

			return readerConfig;
		}

		/// <summary>
		/// Builds the table layout from the reader's schema table, pairing each schema row with the
		/// driver type name at the same ordinal, and logs one summary line of column information.
		/// </summary>
		private static TableInfo PrepareTableInfo(OdbcDataReader reader, EngineCallContext callContext)
		{
			StringBuilder columnInfoLog = new StringBuilder();
			try
			{
				var unsupportedColumnTypes = OdbcConnectorMetadataHelper.GetUnsupportedColumnTypes(new Dictionary<string, string>());

				var schemaTable = reader.GetSchemaTable();

				var qvxFields = new List<FieldInfo>();
				var fieldCount = 1;

				columnInfoLog.Append("ColumnInfos: ");

				foreach (DataRow row in schemaTable.Rows)
				{
					// fieldCount starts at 1 and goes up once per schema row, so fieldCount - 1 is
					// the ordinal of the current row.
					var columnType = reader.GetDataTypeName(fieldCount - 1);
					var columnName = row[SchemaTableColumn.ColumnName].ToString();

					var columnOrdinal = row[SchemaTableColumn.ColumnOrdinal]?.ToString();
					var columnSize = row[SchemaTableColumn.ColumnSize]?.ToString();
					var allowNull = row[SchemaTableColumn.AllowDBNull]?.ToString();

					columnInfoLog.Append("[" + columnOrdinal + "]:" + columnName + " " + columnType + "(" + columnSize + ") " + allowNull + ",  ");

					// Columns without a name get a 1-based placeholder. Example: an unnamed third
					// column becomes "Column 3".
					if (string.IsNullOrEmpty(columnName))
					{
						columnName = $"Column {fieldCount}";
					}

					if (unsupportedColumnTypes.Contains(columnType.ToLowerInvariant()))
					{
						throw new Exception(
							$"The query contains column '{columnType}' of an unsupported type ''{columnName}'.");
					}

					qvxFields.Add(new FieldInfo(columnName, "QueryResult", columnType));
					fieldCount++;
				}

				var ti = new TableInfo("QueryResult", null);
				ti.SetFields(qvxFields);

				ODBCLogger.Info(columnInfoLog.ToString(), callContext);
				return ti;
			}
			catch (Exception e)
			{
				ODBCLogger.Error(LocalizableResources.OdbcQueryParserService_Parse_Unable_to_get_column_info_make_sure, e);
				// Every failure, including the unsupported-type exception above, is logged and
				// then replaced with one generic localized message.
				throw new Exception(LocalizableResources.OdbcQueryParserService_Parse_Unable_to_get_column_info_make_sure);
			}
		}

		/// <summary>
		/// Only signals the token. The registered callbacks cancel the running command or native
		/// reader, and a blocked Add throws OperationCanceledException, which the read loops
		/// handle.
		/// </summary>
		public void CancelAsync()
		{
			ODBCLogger.Debug("DataSourceReader: cancelation requested.");
			_cancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Opens the source connection, returns a header row of column names followed by up to
		/// rowCount rows as strings, and closes the connection in finally.
		/// </summary>
		public PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext)
		{
			using (new OdbcImpersonationContext(SourceConnection.ConnectionProperties as OdbcConnectionProperties, engineCallContext))
			{
				var rows = new List<PreviewDataRow>();
				try
				{
					SourceConnection.Connect(engineCallContext);
					var command = new OdbcCommand(_sourceQueryDescriptor.SourceQueryText, SourceConnection.NativeConnection as OdbcConnection);
					var timeOut = GetTimeout();
					command.CommandTimeout = timeOut;
					ODBCLogger.Debug($"PreviewData command timeout: {timeOut}");
					ODBCLogger.Debug("Query: " + _sourceQueryDescriptor.SourceQueryText);
					ODBCLogger.Debug("Begin call..ExecuteReader query data for preview.");
					var reader = command.ExecuteReader(CommandBehavior.Default);
					ODBCLogger.Debug("End call..ExecuteReader query data for preview.");
					var row = new string[reader.FieldCount];
					var qvxFields = new List<string>();
					for (var i = 0; i < reader.FieldCount; ++i)
					{
						qvxFields.Add(reader.GetName(i));
					}
					// The header row comes first, so the result holds rowCount + 1 rows at most.
					rows.Add(new PreviewDataRow(qvxFields));

					var nRows = 0;
					var driverType = GetDriverKey(SourceConnection.ConnectionProperties.SetKey);

					// The count is checked before Read, so no extra row is fetched once rowCount
					// is reached.
					while (nRows < rowCount && reader.Read())
					{
						for (var i = 0; i < reader.FieldCount; ++i)
						{
							object value = GetValue(reader, i, reader.GetDataTypeName(i).ToLower(), driverType);

							string item = null;
							if (value != null)
							{
								if (value is float)
								{
									item = ((double)((float)value)).ToString();
								}

								// Byte arrays are shown as the text Binary data and nulls stay
								// null; other values use ToString.
								if (value is byte[])
								{
									item = "Binary data";
								}
								else
								{
									item = value.ToString();
								}
							}

							row[i] = item;
						}

						rows.Add(new PreviewDataRow(row));
						++nRows;
					}

					// Cancels the command so the driver stops sending the rows that were not read.
					command.Cancel();

				}
				catch (OdbcException ex)
				{
					ODBCLogger.Error($"{LocalizableResources.OdbcConnectorDataReader_PreviewData_Error_previewing_data_} {ex.Message}", engineCallContext);
					// The check for WHERE is case-sensitive; when it matches, the ODBC error is
					// reported as a filter problem rather than rethrown.
					if (_sourceQueryDescriptor.SourceQueryText.Contains("WHERE"))
					{
						throw new InvalidConnectAndSelectException($"{LocalizableResources.OdbcConnectorDataReader_PreviewData_IncorrectFilterData} {ex.Message}", InvalidConnectAndSelectReason.IncorrectFilter);
					}
					throw;
				}
				finally
				{
					SourceConnection.Close();
				}
				return new PreviewDataResult(rows, -2L);
			}
		}

		/// <summary>
		/// Reads a MySQL bit value of up to 8 bytes as a big-endian unsigned integer. Example:
		/// {0x01, 0x02} is padded to six zero bytes followed by 01 02 and gives 258; an empty array
		/// gives 0.
		/// </summary>
		private static UInt64 ConvertMysqlBitToUInt64(byte[] bytes)
		{
			if (bytes.Length > 8)
			{
				throw new InvalidDataException("MySql bit time can have 8 bytes maximum.");
			}

			// Left-pads to exactly 8 bytes, because BitConverter.ToUInt64 reads 8 bytes from the
			// start index.
			var arrangedBytes = new byte[8 - Math.Min(bytes.Length, 8)].Concat(bytes);

			// The array is emplaced with big endian in mind.
			if (BitConverter.IsLittleEndian)
			{
				arrangedBytes = arrangedBytes.Reverse();
			}

			return BitConverter.ToUInt64(arrangedBytes.ToArray(), 0);
		}

		/// <summary>
		/// Maps known driver keys to DriverType; any other string, including null, gives UNKNOWN.
		/// </summary>
		private DriverType GetDriverKey(string driverKey)
		{
			switch (driverKey)
			{
				case "mssql": return DriverType.MSSQL;
				case "mysql": return DriverType.MYSQL;
				case "postgres": return DriverType.POSTGRES;
				case "gbq": return DriverType.GBQ;
				default: return DriverType.UNKNOWN;
			}
		}

		/// <summary>
		/// Returns a double converted from the decimal value, or null for a database null or any
		/// read or conversion error.
		/// </summary>
		private object GetDecimal(OdbcDataReader dataReader, int index)
		{
			try
			{
				if (dataReader.IsDBNull(index))
				{
					return null;
				}
				return decimal.ToDouble(dataReader.GetDecimal(index));
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Any exception, such as from a null value, gives null.
		/// </summary>
		private object GetDouble(OdbcDataReader dataReader, int index)
		{
			try
			{
				return dataReader.GetDouble(index);
			}
			catch
			{
				return null;
			}
		}

		private object GetInt64(OdbcDataReader dataReader, int index)
		{
			try
			{
				return dataReader.GetInt64(index);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Byte arrays are converted through ConvertMysqlBitToUInt64; any other value goes through
		/// GetValueDefault, and errors give null.
		/// </summary>
		private object GetBitAsInt64(OdbcDataReader dataReader, int index)
		{
			try
			{
				// It seems that mysql's .Net driver (MySqlConnector) treats all integer types.
				// With this in mind "tinyint(1)" or if you prefer "bit(1)" is treated as a numeric,
				// which is fine.

				// However, "bit(n), where n > 1" is treated a byte array. That is not good.
				// That is why the following treatment is introduced: "bit(n), where n > 1"
				// shall be translated to UInt64.

				var dataValue = dataReader.GetValue(index);
				if (dataValue is byte[] bytes)
				{
					return ConvertMysqlBitToUInt64(bytes);
				}

				return GetValueDefault(dataReader, index);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Turns a byte array into a binary digit string. Example: {0x05} gives "00000101", which
		/// is trimmed to "101"; {0x00} trims to empty and is padded back to "0".
		/// </summary>
		private object GetBitAsString(OdbcDataReader dataReader, int index)
		{
			try
			{
				// Support for PostgreSQL's "bit varying" data types including CHAR(n).
				var dataValue = dataReader.GetValue(index);
				if (dataValue is byte[] bytes)
				{
					var bitString = string.Join("", bytes.Select(v => Convert.ToString(v, 2).PadLeft(8, '0')));
					return bitString.TrimStart('0').PadLeft(1, '0');
				}
				return GetValueDefault(dataReader, index);
			}
			catch
			{
				return null;
			}
		}

		private object GetBytesString(OdbcDataReader dataReader, int index)
		{
			try
			{
				// The QVX writer's form (the first 2048 bytes as hex pairs). A null value makes the
				// cast yield null and the method return null.
				return QvxTableWriter.GetBytesString(dataReader.GetValue(index) as byte[]);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Fallback converter: returns the raw provider value, with DBNull turned into null and any
		/// error also giving null.
		/// </summary>
		private object GetValueDefault(OdbcDataReader dataReader, int index)
		{
			try
			{
				var value = dataReader.GetValue(index);
				return Convert.IsDBNull(value) ? null : value;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Converter used only by PreviewData. It checks the type name on each call and returns
		/// doubles, Int64 values, short date strings or bit conversions, and otherwise the raw
		/// value with DBNull turned into null.
		/// </summary>
		private object GetValue(OdbcDataReader dataReader, int index, string typeName, DriverType driverType)
		{
			try
			{
				if (typeName == "number" || typeName == "numeric" || typeName == "decimal")
				{
					return dataReader.GetDouble(index);
				}
				else if (typeName == "integer")
				{
					return dataReader.GetInt64(index);
				}
				else if (typeName == "date" || typeName == "type_date")
				{
					// Formatted with the "d" standard format, which is the short date pattern of
					// the current culture.
					var date = dataReader.GetDate(index);
					return date.ToString("d");
				}
				else if (driverType == DriverType.MYSQL && typeName == "bit")
				{
					// It seems that mysql's .Net driver (MySqlConnector) treats all integer types.
					// With this in mind "tinyint(1)" or if you prefer "bit(1)" is treated as a numeric,
					// which is fine.

					// However, "bit(n), where n > 1" is treated as a byte array. That is not good.
					// That is why the following treatment is introduced: "bit(n), where n > 1"
					// shall be translated to UInt64.

					object value = dataReader.GetValue(index);
					if (value is byte[]) // As of a writing MySqlConnector treats bit(n | n>1) as byte[].
					{
						value = ConvertMysqlBitToUInt64(value as byte[]);
						return value;
					}
				}
				else if (driverType == DriverType.POSTGRES)
				{
					// Support for PostgreSQL's "bit varying" data types including CHAR(n).
					if (typeName == "bit")
					{
						object value = dataReader.GetValue(index);
						if (value is byte[])
						{
							value = string.Join("", (value as byte[]).Select(v => Convert.ToString(v, 2).PadLeft(8, '0')));
							value = (value as string).TrimStart('0').PadLeft(1, '0');
							return value;
						}
					}

					if (typeName == "bool")
					{
						dataReader.GetBoolean(index);
					}
				}

				object result = dataReader.GetValue(index);
				return Convert.IsDBNull(result) ? null : result;
			}
			catch (InvalidCastException)
			{
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public event EventHandler<MetadataReadCompleteEventArgs> OnMetadataReadComplete;

		/// <summary>
		/// Raising through the null-conditional call means an event with no subscribers is simply
		/// skipped.
		/// </summary>
		protected virtual void OnOnMetadataReadComplete(MetadataReadCompleteEventArgs e)
		{
			OnMetadataReadComplete?.Invoke(this, e);
		}
	}
}
