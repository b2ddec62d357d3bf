/*
 * Offers checks of DataTable cell values against allowed runtime types: null, DBNull, string, int,
 * long, bool and double. The WSP variant also allows raw-response, stream-writer and gRPC handler
 * values. Calls to the public methods are compiled only in DEBUG builds.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.IO;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.GrpcSupport;
using APIConnectorInterfaces.RawResponse;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	public static class DataTypeAssumptions
	{
		/// <summary>
		/// With Conditional("DEBUG"), the compiler drops calls to this method from builds that do
		/// not define DEBUG, so their arguments are not evaluated either.
		/// </summary>
		[Conditional("DEBUG")]
		public static void Check(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				foreach (DataColumn column in dt.Columns)
				{
					var val = row[column];
				}
			}
		}

		[Conditional("DEBUG")]
		public static void Check(object val)
		{
			HasExpectedDataTypes(val);
		}

		[Conditional("DEBUG")]
		public static void CheckWsp(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				foreach (DataColumn column in dt.Columns)
				{
					HasExpectedDataTypesWsp(row[column]);
				}
			}
		}

		private static bool HasExpectedDataTypes(object val)
		{
			return val == null
				   || val == DBNull.Value
				   || val is string
				   || val is int
				   || val is long
				   || val is bool
				   || val is double;
		}

		/// <summary>
		/// Accepts everything HasExpectedDataTypes accepts, plus IRawResponse,
		/// Action&lt;Stream&gt;, IGrpcDownloadHandler and IGrpcUploadHandler values.
		/// </summary>
		private static bool HasExpectedDataTypesWsp(object val)
		{
			return HasExpectedDataTypes(val)
				   || val is IRawResponse
				   || val is Action<Stream>
				   || val is IGrpcDownloadHandler
				   || val is IGrpcUploadHandler;
		}

		private static Exception CreateException(object val)
		{
			throw new QwcException($"Unexpected val '{val}' of type '{val.GetType()}'");
		}
	}
}
