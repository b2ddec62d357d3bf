using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.GrpcSupport;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.RawResponse;
using APIConnectorInterfaces.Tables_and_Data;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorInterfaces
{
    // ReSharper disable once CheckNamespace
    public class RequestPackage
    {
        public readonly IProgress Progress;

        public readonly ITableWriter TableWriter;

        public readonly eEnvironment Environment;

        public readonly NameValueCollection? QueryParams;

        public readonly AdditionalRequestInfo AdditionalRequestInfo;

        public readonly bool IsRunningInSense;

        public string? TableName { get; set; }

        public readonly Guid RequestId = Guid.NewGuid();
        
        /// <summary>
        /// Stores the request description as given; no argument is checked here, so null writer or
        /// progress only fail when first used.
        /// </summary>
        public RequestPackage(string? tableName, eEnvironment environment, bool isRunningInSense, NameValueCollection? queryParams, ITableWriter tableWriter, IProgress progress, AdditionalRequestInfo additionalRequestInfo)
        {
            Progress = progress;
            TableWriter = tableWriter;
            Environment = environment;
            TableName = tableName;
            QueryParams = queryParams;
            AdditionalRequestInfo = additionalRequestInfo;
            IsRunningInSense = isRunningInSense;
        }

        /// <summary>
        /// Same as the full constructor with no query parameters, so QueryParams stays null.
        /// </summary>
        public RequestPackage(string? tableName, eEnvironment environment, bool isRunningInSense, ITableWriter tableWriter, IProgress progress, AdditionalRequestInfo additionalRequestInfo) : this(tableName, environment, isRunningInSense, null, tableWriter, progress, additionalRequestInfo)
        {
        }

        /// <summary>
        /// Throws QwcException when TableName is null or empty, so call it only once a table name
        /// is set. Matching ignores case, and no names given returns false.
        /// </summary>
        public bool TableNameIsOneOf(params string[] caseInsensitiveNamesToCheck)
        {
            if (string.IsNullOrEmpty(TableName)) throw new QwcException("TableName is null or empty.");

            foreach (var name in caseInsensitiveNamesToCheck)
            {
                if (string.Compare(TableName, name, true) == 0) return true;
            }

            return false;
        }

        public void WriteSingle(DataTable dt)
        {
            // Passes SingleTable as the extra write info, unlike Write, which passes null.
            TableWriter.WriteTable(dt, AdditionalWriteTableInfo.SingleTable);
        }

        /// <summary>
        /// Longhand for TableWriter.WriteTable(dt)
        /// </summary>
        /// <param name="dt"></param>
        public void Write(DataTable dt)
        {
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Writes raw data. Make sure you set the mimeType or the end consumer won't be given any clues as to what's being delivered
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="mimeType"></param>
        public void WriteRaw(byte[] raw, string mimeType = "application/octet-stream")
        {
            // The table is disposed after WriteTable returns, so the writer must consume it during
            // the call.
            using var dt = GetRawDataTable(raw, mimeType);
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Supply a function that writes the output to the stream passed in the argument
        /// </summary>
        /// <param name="writer"></param>
        public void WriteRaw(Action<Stream> writer)
        {
            // Always labelled application/octet-stream; this overload takes no mime type.
            var mimeType = "application/octet-stream";
            using var dt = GetRawDataTable(writer, mimeType);
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Convenience method for writing raw streams that CAREFULLY checks that the response can actually be read and attempts to prevent you running
        /// this in a preview
        /// </summary>
        /// <param name="response"></param>
        /// <exception cref="APIConnectorException"></exception>
        public void WriteRawStreamNoPreview(WebResponse response)
        {
            // Checks the stream can be read and then disposes the response at once, so nothing
            // from it is carried into the output.
            try
            {
                this.GetStreamAndCheck(response);
            }
            finally
            {
                response.Dispose();
            }
            // Writes a placeholder whose writer delegate throws, so any attempt to run the stream
            // writer fails with an explicit error.
            this.WriteRawStreamNoPreview();
        }

        /// <summary>
        /// Use this if a preview is inappropriate, e.g. server-to-server communications - so you get an explicit error if you try to preview it
        /// </summary>
        public void WriteRawStreamNoPreview()
        {
            // The delegate is stored in the raw table and only runs if the consumer invokes it;
            // invoking it always throws.
            WriteRaw(str =>
            {
                throw new QwcException("Not expecting to write raw stream in preview");
            });
        }

        /// <summary>
        /// Convenience method for writing raw streams that CAREFULLY checks that the response can actually be read and disposes it at the end
        /// </summary>
        /// <remarks>Use this method if saving the raw stream is valid</remarks>
        /// <param name="response"></param>
        /// <exception cref="APIConnectorException"></exception>
        public void WriteRawStream(WebResponse response)
        {
            // The response is read and disposed only when the stored delegate runs, not when this
            // method returns. If it never runs, the response is never disposed.
            WriteRaw(str =>
            {
                try
                {
                    // Throws APIConnectorException before copying when the stream is null or
                    // unreadable; the finally still disposes the response.
                    this.GetStreamAndCheck(response).CopyTo(str);
                }
                finally
                {
                    response.Dispose();
                }
            });
        }

        private Stream GetStreamAndCheck(WebResponse response)
        {
            // A null stream is treated the same as an unreadable one.
            var raw = response.GetResponseStream();
            if (raw == null || raw.CanRead == false)
            {
                throw new APIConnectorException("Cannot read raw response", this);
            }

            return raw;
        }

        /// <summary>
        /// Writes raw data stream data. Ensures mime type is specified and the stream is disposed of. 
        /// </summary>
        /// <param name="rawResponse"></param>
        /// <param name="mimeType"></param>
        public void WriteRaw(IRawResponse rawResponse, string mimeType = "application/octet-stream")
        {
            // The table is disposed after writing; whether the raw response itself gets disposed
            // is left to the table writer.
            using var dt = GetRawDataTable(rawResponse, mimeType);
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Create a raw table using a gRpc download handler @see IGrpcDownloadHandler
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="mimeType"></param>
        public void WriteRaw(IGrpcDownloadHandler handler, string mimeType = "application/octet-stream")
        {
            using var dt = GetRawDataTable(handler, mimeType);
            TableWriter.WriteTable(dt, null);
        }
        
        /// <summary>
        /// Create a raw table using a gRpc upload handler @see IGrpcUploadHandler
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="mimeType"></param>
        public void WriteRaw(IGrpcUploadHandler handler, string mimeType = "application/octet-stream")
        {
            using var dt = GetRawDataTable(handler, mimeType);
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Writes raw data using XML mime type. Use for quick debugging
        /// </summary>
        /// <param name="raw"></param>
        public void WriteRawXml(string raw)
        {
            // Goes to the string overload, so the content is stored as text, not bytes.
            WriteRaw(raw, "application/xml");
        }

        /// <summary>
        /// Writes raw data as text/plain. Quick for debugging
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="mimeType"></param>
        public void WriteRaw(string raw, string mimeType = "text/plain")
        {
            using var dt = GetRawDataTable(raw, mimeType);
            TableWriter.WriteTable(dt, null);
        }

        /// <summary>
        /// Every raw table has a single column with the same name and a single row. Only the column
        /// type differs between overloads, telling the consumer how to read the value.
        /// </summary>
        private static DataTable GetRawDataTable(byte[] contents, string mimeType = "application/octet-stream")
        {
            var dt = CreateRawDataTable();
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name, typeof(byte[]));
            dt.EXT_SetRawDataMimeType(mimeType);
            // A null contents array is still added as a row value.
            dt.Rows.Add(contents);
            return dt;
        }

        private static DataTable GetRawDataTable(Action<Stream> writer, string mimeType = "application/octet-stream")
        {
            var dt = CreateRawDataTable();
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name, typeof(Action<Stream>));
            dt.EXT_SetRawDataMimeType(mimeType);
            dt.Rows.Add(writer);
            return dt;
        }

        private static DataTable GetRawDataTable(IRawResponse rawResponse, string mimeType = "application/octet-stream")
        {
            var dt = CreateRawDataTable();
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name, typeof(IRawResponse));
            dt.EXT_SetRawDataMimeType(mimeType);
            dt.Rows.Add(rawResponse);
            return dt;
        }

        private static DataTable GetRawDataTable(IGrpcDownloadHandler handler, string mimeType = "application/octet-stream")
        {
            var dt = CreateRawDataTable();
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name, typeof(IGrpcDownloadHandler));
            dt.EXT_SetRawDataMimeType(mimeType);
            dt.Rows.Add(handler);
            return dt;
        }
        
        private static DataTable GetRawDataTable(IGrpcUploadHandler handler, string mimeType = "application/octet-stream")
        {
            var dt = CreateRawDataTable();
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name, typeof(IGrpcUploadHandler));
            dt.EXT_SetRawDataMimeType(mimeType);
            dt.Rows.Add(handler);
            return dt;
        }

        private static DataTable GetRawDataTable(string contents, string mimeType = "text/plain")
        {
            var dt = CreateRawDataTable();
            // No type is given, so the column defaults to string.
            dt.Columns.Add(CONSTS.RAW_Table_Column_Name);
            dt.EXT_SetRawDataMimeType(mimeType);
            dt.Rows.Add(contents);
            return dt;
        }

        /// <summary>
        /// Table name "raw" and the raw flag are set before the caller adds its column and mime
        /// type.
        /// </summary>
        private static DataTable CreateRawDataTable()
        {
            var dt = new DataTable
            {
                TableName = "raw"
            };
            dt.EXT_SetIsRaw();
            return dt;
        }
    }
}
