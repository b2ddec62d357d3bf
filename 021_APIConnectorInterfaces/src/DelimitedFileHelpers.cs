/*
 * Turns delimited text into row shapes: raw split arrays, a DataTable, or a sequence of
 * NameValueCollections keyed by header. The CsvHelper-based readers share one configuration that
 * uses the current culture, trims fields and passes null for BadDataFound. A local path or an
 * http/https URL is first read fully into a rewound MemoryStream and then handed to the name-value
 * reader.
 */
using APIConnectorInterfaces.Exceptions;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;

namespace APIConnectorInterfaces
{
    public class DelimitedFileHelpers
    {
        /// <summary>
        /// Plain string splitting with no quote handling, so "a,\"b,c\"" yields three pieces. The
        /// method is lazy, and the reader and stream are disposed when enumeration finishes or is
        /// abandoned.
        /// </summary>
        public static IEnumerable<string[]> ConvertStreamToEnumerableArrays(Stream str, string sep = ",")
        {
            var SEP = new[]{sep};
            using (StreamReader sr = new StreamReader(str))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    var len = line.Split(SEP, StringSplitOptions.None);
                    yield return len;
                }
            }
        }


        /// <summary>
        /// Empty headers become "ColumnN", using a 1-based position. Repeated headers get suffixes
        /// _2 to _5, and a sixth copy throws. Rows wider than the header add extra "ColumnN"
        /// columns. Without a header row, every line is data and all columns are created on demand.
        /// </summary>
        public static DataTable ConvertDelimitedFileToDataTable(string contents, string fieldDelimiter, bool includesHeaderRow, bool renameDuplicateColumnHeaders = false, Func<string, string> renameColumnHeader = null)
        {
            using (var csvReader = new CsvReader(new StringReader(contents), Configure(fieldDelimiter)))
            {
                DataTable dataTable = new DataTable();
                if (includesHeaderRow)
                {
                    csvReader.Read();
                    csvReader.ReadHeader();

                    int colNum = 0; // Start at 0 but start colNum at 1 to match with Excel


                    foreach (string csvHeaderCell in csvReader.Context.Reader.HeaderRecord) // Loop on the column headers
                    {
                        colNum++;
                        // The empty check happens before renameColumnHeader is applied, so the
                        // callback never sees an empty header.
                        if (string.IsNullOrEmpty(csvHeaderCell))
                        {
                            dataTable.Columns.Add(String.Format("Column{0}", colNum)); // If the header cell is empty, create a default header
                            continue;
                        }

                        string header;

                        if (renameColumnHeader == null)
                        {
                            header = csvHeaderCell;
                        }
                        else
                        {
                            header = renameColumnHeader(csvHeaderCell);
                        }

                        // Three "Id" headers become Id, Id_2 and Id_3. The check uses the name
                        // after renameColumnHeader.
                        if (dataTable.Columns.Contains(header))
                        {
                            // It's a collision. Try a numbered suffix for the header
                            bool renamed = false;
                            foreach (int suffix in new[] { 2, 3, 4, 5 })
                            {
                                string candidate = string.Format("{0}_{1}", header, suffix);
                                if (!dataTable.Columns.Contains(candidate))
                                {
                                    header = candidate;
                                    renamed = true;
                                    break;
                                }
                            }

                            if (!renamed)
                            {
                                throw new APIConnectorException("Too many duplicate columns found for '" + header + "'", typeof(DelimitedFileHelpers));
                            }
                        }

                        dataTable.Columns.Add(header);
                    }
                }

                // When includesHeaderRow is false, this first Read returns the first line as data.
                while (csvReader.Read())
                {
                    int colIndex = 0;
                    DataRow dataRow = dataTable.NewRow();

                    foreach (var field in csvReader.Context.Parser.Record)
                    {
                        // Suppose the header gave 2 columns and a row has 4 fields. Column3 and
                        // Column4 are added, and earlier rows hold DBNull in them, as do cells of
                        // shorter rows.
                        if (dataTable.Columns.Count < colIndex + 1)
                            dataTable.Columns.Add("Column" + (colIndex + 1)); // Ensure there are enough columns in the data table

                        dataRow[colIndex++] = field;
                    }

                    dataTable.Rows.Add(dataRow);
                }

                return dataTable;
            }
        }

        /// <summary>
        /// An iterator: nothing is read until the first MoveNext, and the stream is disposed when
        /// enumeration ends. It takes ownership of the stream it is given.
        /// </summary>
        public static IEnumerable<NameValueCollection> ConvertStreamToEnumerableNVCs(Stream stream, string sep = ",")
        {
            // This method works out the number of columns in the data, 
            // leaving the dictionary agnostic to the schema of the data
            using (stream)
            using (var textReader = new StreamReader(stream))
            using (var csv = new CsvReader( textReader, Configure(sep)))
            {
                csv.Read();
                csv.ReadHeader();

                var colNames = new Dictionary<int, string>();
                int colNum = 0;
                foreach (var header in csv.Context.Reader.HeaderRecord)
                {
                    if (String.IsNullOrEmpty(header))
                    {
                        // The number in the message is 1-based to match the column the user sees.
                        throw new APIConnectorException("Column " + (colNum + 1) + " has no field header.", typeof(DelimitedFileHelpers));
                    }

                    colNames.Add(colNum++,header);
                }

                int rowCount = 0;
                while (csv.Read())
                {
                    colNum = 0;
                    NameValueCollection nvc = new NameValueCollection();
                    foreach (var field in csv.Context.Parser.Record)
                    {
                        // Fields map to headers by position. A row with more fields than headers
                        // makes this lookup throw KeyNotFoundException.
                        nvc.Add(colNames[colNum++], field);
                    }

                    yield return nvc;
                    rowCount++;
                }
                // This check runs only after the loop has finished, so a stream holding just a
                // header throws on the first MoveNext, having yielded nothing.
                if (rowCount == 0)
                {
                    throw new APIConnectorException("No rows of data found in stream.", typeof(DelimitedFileHelpers));
                }
            }
        }


        /// <summary>
        /// Passing null for BadDataFound turns off CsvHelper's callback for malformed quoted
        /// fields. The current culture is used, so culture-dependent parsing can differ between
        /// machines.
        /// </summary>
        private static CsvConfiguration Configure(string delimiter)
        {
            return new CsvConfiguration(CultureInfo.CurrentCulture)
            {
                Delimiter = delimiter,
                TrimOptions = TrimOptions.Trim,
                BadDataFound = null
            };
        }

        /// <summary>
        /// Note: this just returns an enumeration.  It doesn't open the file until you enumerate it, 
        /// so the option to catch the exception around it doesn't really help you.
        /// </summary>
        public static IEnumerable<NameValueCollection> ConvertCSVLocalOrWebFileToEnumerableNVCs(string fileNameOrUrl, string sep = ",")
        {
            // The source is read into memory when this method is called, since the method itself
            // is not an iterator. Missing-file and web errors surface at the call, while header
            // and row errors surface only during enumeration.
            return (ConvertStreamToEnumerableNVCs(GetStreamFromFileOrUrl(fileNameOrUrl), sep));
        }

        private static Stream GetStreamFromFileOrUrl(string fileNameOrUrl)
        {
            MemoryStream ms = new MemoryStream();
            // Lowercasing is used only for the scheme test; the original string is used for the
            // request and the file path.
            var lowerFileNameOrUrl = fileNameOrUrl.ToLower();

            if (lowerFileNameOrUrl.StartsWith("http://") || lowerFileNameOrUrl.StartsWith("https://")) // Url
            {
                HttpWebRequest request = Helpers.Web.CreateWebRequestWithProxyAndOtherDefaults(fileNameOrUrl);

                // A fresh cookie container lets cookies set during redirects be replayed within
                // this one request.
                CookieContainer cookies = new CookieContainer();
                request.CookieContainer = cookies;

                using (WebResponse response = request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    // The response is buffered and rewound so that the network resources can be
                    // disposed before returning while the caller still reads from byte 0.
                    responseStream.CopyTo(ms);
                    ms.Position = 0;
                    return ms;
                }
            }


            FileInfo fileInfo = new FileInfo(fileNameOrUrl);
            // The directory is checked first so that a missing folder gets its own message.
            // Relative paths resolve against the current directory.
            if (!Directory.Exists(fileInfo.DirectoryName))
                throw new APIConnectorException("Directory " + fileInfo.DirectoryName + " does not exist (conversion of file " + fileNameOrUrl + " requested)", typeof(DelimitedFileHelpers));
            if (!fileInfo.Exists)
                throw new APIConnectorException("File " + fileNameOrUrl + " does not exist (conversion of file " + fileNameOrUrl +" requested)", typeof(DelimitedFileHelpers));

            // FileShare.ReadWrite allows reading a file that another process still has open for
            // writing.
            using (FileStream fileStream = new FileStream(fileNameOrUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fileStream.CopyTo(ms);
            }

            ms.Position = 0;
            return ms;
        }
    }
}
