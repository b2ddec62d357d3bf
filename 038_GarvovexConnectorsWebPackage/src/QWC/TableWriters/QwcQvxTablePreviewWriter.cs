/*
 * Collects preview rows from one or more DataTables into a shared list. The header comes from the
 * first table's column names, and it is followed by string rows up to the preview count. Nulls,
 * DBNull and tagged null marker strings become null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	internal class QwcQvxTablePreviewWriter : ITableWriter
	{
		private readonly IList<PreviewDataRow> _previewData;
		private readonly int _previewCount;
		private readonly IQwcLogger _logger;

		private bool _headerRowAdded;

		public bool HasWrittenAllPreviewData { get; private set; }

		public QwcQvxTablePreviewWriter(IList<PreviewDataRow> previewData, int previewCount, IQwcLogger logger)
		{
			_previewData = previewData;
			_previewCount = previewCount;
			_logger = logger;
		}

		public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
		{
			TableWriterHelper.EnsureColumnNamesGarvovexCompatible(dt);
			TableWriterHelper.CheckColumnCountIsNonZero(dt);

			// The header is added once per writer, so later tables add only data rows under the
			// first table's columns.
			if (!_headerRowAdded)
			{
				var fields = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
				_previewData.Add(new PreviewDataRow(fields));
				_headerRowAdded = true;
			}

			foreach (DataRow dataRow in dt.Rows)
			{
				// The list includes the header, so the limit is previewCount + 1. Example: with
				// previewCount 3, rows stop once the list has 4 entries. The flag is set only when
				// a further row arrives after that.
				if (_previewData.Count >= _previewCount + 1)
				{
					HasWrittenAllPreviewData = true;
					break;
				}

				var values = new List<string>();

				foreach (DataColumn column in dt.Columns)
				{
					var val = dataRow[column];
					var dataColumnTag = column.EXT_GetDataColumnTag();

					if (val == null || val == DBNull.Value)
					{
						values.Add(null);
					}
					else if (val is string stringVal)
					{
						// A string the column tag treats as a null marker is shown as null.
						if (dataColumnTag != null && dataColumnTag.IsValueNull(stringVal))
						{
							values.Add(null);
						}
						else
						{
							values.Add(stringVal);
						}
					}
					else
					{
						// Non-string values use their ToString form.
						values.Add(val.ToString());
					}
				}

				_previewData.Add(new PreviewDataRow(values));
			}

			_logger.Trace(this, $"{nameof(WriteTable)}: Got {dt.Rows.Count} rows, wrote {_previewData.Count} rows (inc. header) to preview.");
			return true;
		}
	}
}
