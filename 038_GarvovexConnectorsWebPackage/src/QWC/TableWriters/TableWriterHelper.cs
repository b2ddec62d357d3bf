/*
 * Shared DataTable checks for the table writers: rejecting a table with no columns, and renaming
 * each column to a compatible name.
 */
using System.Data;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	public static class TableWriterHelper
	{
		public static void CheckColumnCountIsNonZero(DataTable dt)
		{
			if (dt.Columns.Count == 0)
			{
				throw new QwcException($"No columns returned.");
			}
		}

		public static void EnsureColumnNamesGarvovexCompatible(DataTable dt)
		{
			foreach (DataColumn column in dt.Columns)
			{
				// Renames columns in place, so the caller's DataTable keeps the compatible names
				// afterwards.
				column.ColumnName = Helpers.EnsureColNameGarvovexCompatible(column.ColumnName);
			}
		}
	}
}
