/*
 * Streams DataTables to row and metadata callbacks. On the first call it checks that every query
 * field exists, picks the columns to output and reports them once as TableInfo. Every row,
 * including rows from later tables, is then sent as an object array in that column order. Date,
 * time and timestamp columns are parsed from strings with the tag's format, and DBNull becomes
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using Garvovex.Connectors.SDK.Common.DataContracts;
using FieldInfo = Garvovex.Connectors.SDK.Common.DataContracts.FieldInfo;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	public class QwcQvxTableWriter : ITableWriter
	{
		/// <summary>
		/// Only these three data types get a type name in FieldInfo; other columns get null.
		/// </summary>
		private static readonly IReadOnlyDictionary<eDataType, string> DataTypeMappings =
			new Dictionary<eDataType, string>
			{
				{eDataType.DATE_TIME, "timestamp"},
				{eDataType.DATE, "date"},
				{eDataType.TIME, "time"}
			};

		private static readonly IEnumerable<eDataType> DateTimeTypes = new List<eDataType>
		{
			eDataType.DATE_TIME,
			eDataType.DATE,
			eDataType.TIME
		};

		private readonly string _tableName;
		private readonly IEnumerable<string> _queryFields;
		private readonly bool _queryUsesStarSyntax;
		private readonly Action<TableInfo> _getTableMetadataCallback;
		private readonly Action<object[]> _rowItemsAdder;
		private readonly IQwcLogger _logger;

		/// <summary>
		/// Set after the first WriteTable. From then on, _metadataColumnNames fixes the output
		/// columns for all later tables.
		/// </summary>
		private bool _returnedMetadata;
		private readonly List<string> _metadataColumnNames = new List<string>();

		public QwcQvxTableWriter(
			string tableName,
			IEnumerable<string> queryFields,
			bool queryUsesStarSyntax,
			Action<TableInfo> getTableMetadataCallback,
			Action<object[]> rowItemsAdder,
			IQwcLogger logger)
		{
			_tableName = tableName;
			_queryFields = queryFields.ToList().AsReadOnly();
			_queryUsesStarSyntax = queryUsesStarSyntax;
			_getTableMetadataCallback = getTableMetadataCallback;
			_rowItemsAdder = rowItemsAdder;
			_logger = logger;
		}

		public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
		{
			TableWriterHelper.EnsureColumnNamesGarvovexCompatible(dt);
			TableWriterHelper.CheckColumnCountIsNonZero(dt);

			if (!_returnedMetadata)
			{
				// Missing fields are checked only on the first table, before any metadata
				// callback.
				ThrowExceptionIfQueryFieldMissing(dt);

				var fieldInfos = new List<FieldInfo>();
				foreach (DataColumn column in dt.Columns)
				{
					// Without star syntax, only columns whose names match a query field in plain,
					// bracketed or quoted form are written.
					if (!QueryIncludesColumn(column.ColumnName))
					{
						continue;
					}

					var qvType = GetQvType(column);
					fieldInfos.Add(new FieldInfo(column.ColumnName, dt.TableName, qvType));
					_metadataColumnNames.Add(column.ColumnName);
				}

				var tableInfo = new TableInfo(_tableName, null, fieldInfos.ToArray(), null);
				_getTableMetadataCallback(tableInfo);
				_returnedMetadata = true;
			}

			foreach (DataRow row in dt.Rows)
			{
				// A later table that lacks a metadata column gets null in that position, so the
				// row length always matches the metadata.
				var rowItems = new List<object>(_metadataColumnNames.Count);

				foreach (var columnName in _metadataColumnNames)
				{
					var column = dt.Columns[columnName];
					if (column == null)
					{
						rowItems.Add(null);
					}
					else
					{
						var val = GetValue(row, column);
						rowItems.Add(val);
					}
				}

				_rowItemsAdder(rowItems.ToArray());
			}

			_logger.Trace(this, $"{nameof(WriteTable)}: Wrote {dt.Rows.Count} rows.");
			return true;
		}

		/// <summary>
		/// Example: for column Name, the fields Name, [Name] and "Name" all match. Every query
		/// field with no match is collected, and all of them are reported in one exception.
		/// </summary>
		private void ThrowExceptionIfQueryFieldMissing(DataTable dt)
		{
			// If we're using the star syntax we don't know what the fields are supposed to be
			// without looking at all the data.
			if (_queryUsesStarSyntax)
			{
				return;
			}

			// For each returned column generate a normal, bracketed and double-quoted version
			var columns = dt.Columns.Cast<DataColumn>().Select(a => a.ColumnName).ToList();
			var queryCompatibleColumnNames = columns.Concat(columns.Select(a => $"[{a}]"))
				.Concat(columns.Select(a => $"\"{a}\""))
				.ToList();

			var missingColumns = new List<string>();
			foreach (var field in _queryFields)
			{
				if (!queryCompatibleColumnNames.Contains(field))
				{
					missingColumns.Add(field);
				}
			}

			if (missingColumns.Any())
			{
				throw new FieldsNotFoundOnTableException(missingColumns);
			}
		}

		private bool QueryIncludesColumn(string columnName)
		{
			if (_queryUsesStarSyntax)
			{
				return true;
			}

			// The same three accepted forms as the missing-field check, so every field that passes
			// validation selects its column.
			return _queryFields.Contains(columnName)
				|| _queryFields.Contains($"[{columnName}]")
				|| _queryFields.Contains($"\"{columnName}\"");
		}

		private static string GetQvType(DataColumn column)
		{
			var dataColumnTag = column.EXT_GetDataColumnTag();
			if (dataColumnTag != null && DataTypeMappings.ContainsKey(dataColumnTag.DataType))
			{
				return DataTypeMappings[dataColumnTag.DataType];
			}
			return null;
		}

		private static object GetValue(DataRow row, DataColumn column)
		{
			var val = row[column];
			val = FixDbNulls(val);

			var tag = column.EXT_GetDataColumnTag();
			if (tag != null)
			{
				if (DateTimeTypes.Contains(tag.DataType))
				{
					val = ParseDateTimeValue(val, tag, column.ColumnName);
				}
			}

			return val;
		}

		private static object FixDbNulls(object val)
		{
			if (val == DBNull.Value)
			{
				val = null;
			}

			return val;
		}

		/// <summary>
		/// An empty format throws, even for null values. Null or empty strings are returned
		/// unchanged, and tag null markers become null. Other strings are parsed exactly under the
		/// invariant culture with AdjustToUniversal. A parse failure becomes a QwcException naming
		/// the column and wrapping the FormatException.
		/// </summary>
		private static object ParseDateTimeValue(object val, DataColumnTag dataColumnTag, string columnName)
		{
			var dateFormat = dataColumnTag.DateFormat;
			if (String.IsNullOrEmpty(dateFormat))
			{
				throw new QwcException($"No {nameof(DataColumnTag.DateFormat)} set for column {columnName}");
			}

			var strVal = (string)val;
			if (!String.IsNullOrEmpty(strVal))
			{
				if (dataColumnTag.IsValueNull(strVal))
				{
					val = null;
				}
				else
				{
					try
					{
						val = DateTime.ParseExact(strVal, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
					}
					catch (FormatException fe)
					{
						throw new QwcException($"Cannot parse {strVal} using {dateFormat} for column {columnName}", fe);
					}
				}
			}

			return val;
		}
	}
}
