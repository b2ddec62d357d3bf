/*
 * Talks to an XMLA endpoint by POSTing SOAP envelopes over HTTP, using network credentials taken
 * from the instance. A discover call goes through CreateDiscoverRequest and then SendRequest,
 * which sends the request via CreateRequest, reads the whole reply and passes it to Deserialize.
 * There CheckError turns a SOAP fault into an XMLARequestProcessingException. An MDX query takes
 * two requests: ExecuteSchema reads the column list from the returned XML schema, and Execute
 * streams the data rows, lining each cell up with those columns by element name. Each call builds
 * a new HttpWebRequest, and only the server, port, credentials and scheme are shared between
 * calls.
 */
using System;
using System.Net;
using System.Xml;
using System.Text;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Collections.Generic;

using XMLA.Core.RequestModel;
using XMLA.Core.ResponseModel;
using System.Runtime.Serialization;

namespace XMLA.Core.XMLAService
{
	/// <summary>
	/// Raised with the HTML-decoded faultstring text when the server answers with a SOAP fault.
	/// </summary>
	public class XMLARequestProcessingException : Exception
	{
		public XMLARequestProcessingException()
		{
		}

		public XMLARequestProcessingException(string message) : base(message)
		{
		}

		public XMLARequestProcessingException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected XMLARequestProcessingException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	public class XMLAService : IXMLAService
	{
		/// <summary>
		/// Placeholder {0} receives the serialized Discover or Execute element, so the body holds
		/// exactly one request.
		/// </summary>
		private string requestFormat = "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi = \"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><SOAP-ENV:Body>{0}</SOAP-ENV:Body></SOAP-ENV:Envelope>";
		/// <summary>
		/// CreateRequest uses this for the user name or the password whenever Login or Password is
		/// null or empty.
		/// </summary>
		private string defaultLoginAndPassword = "default";
		private string scheme = "http";

		public string Server
		{
			get;
			set;
		}
		public string Login
		{
			get;
			set;
		}
		public string Password
		{
			get;
			set;
		}
		public string Port
		{
			get;
			set;
		}

		/// <summary>
		/// The URL is rebuilt on every read from the scheme, host and port plus the fixed /aps/XMLA
		/// path, so a change to Server or Port applies to the next request.
		/// </summary>
		public string Url
		{
			get
			{
				return string.Format("{0}://{1}:{2}/aps/XMLA", scheme, Server, Port);
			}
		}

		public XMLAService(string server, string port, string login, string password)
		{
			this.Server = server;
			this.Port = port;
			this.Login = login;
			this.Password = password;
		}

		/// <summary>
		/// With ssl "true" (any case) the service is called over https.
		/// </summary>
		public XMLAService(string server, string port, string login, string password, string ssl) : this(server, port, login, password)
		{
			// TryParse fails on null and on anything other than true or false, which leaves http.
			// For example, "TRUE" gives https and "yes" gives http.
			scheme = bool.TryParse(ssl, out var useSsl) && useSsl ? "https" : "http";
		}

		public List<DataSource> GetDataSources()
		{
			// Data sources are listed without a data source, so DataSourceInfo is sent as an empty
			// string.
			var request = CreateDiscoverRequest(RequestType.DISCOVER_DATASOURCES, string.Empty);
			var response = SendRequest<DiscoverRequest, DataSource>(request);
			return response.List;
		}

		public List<Cube> GetCubes(string dataSource, string catalogName = null)
		{
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_CUBES, dataSource);
			// Without a catalog the restriction list stays null, so no RestrictionList element is
			// written and the request is not limited to one catalog.
			if (!string.IsNullOrEmpty(catalogName))
			{
				request.Restrictions.List = new List<Restriction>()
				{
					new Restriction()
					{
						CatalogName = catalogName
					}
				};
			}
			var response = SendRequest<DiscoverRequest, Cube>(request);
			return response.List;
		}

		public List<Catalog> GetCatalogs(string dataSource)
		{
			var request = CreateDiscoverRequest(RequestType.DBSCHEMA_CATALOGS, dataSource);
			var response = SendRequest<DiscoverRequest, Catalog>(request);
			return response.List;
		}

		public List<Measure> GetMeasures(string dataSource, string cubeName, string catalogName)
		{
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_MEASURES, dataSource);
			request.Restrictions.List = new List<Restriction>()
			{
				new Restriction()
				{
					CatalogName = catalogName,
					CubeName = cubeName
				}
			};
			var response = SendRequest<DiscoverRequest, Measure>(request);
			return response.List;
		}

		public List<Member> GetMembers(string dataSource, string cubeName, string catalogName, string dimensionName, string level)
		{
			// The level is passed as text and sent unchanged in LEVEL_NUMBER.
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_MEMBERS, dataSource);
			request.Restrictions.List = new List<Restriction>()
			{
				new Restriction()
				{
					CatalogName = catalogName,
					CubeName = cubeName,
					DimensionUniqueName = dimensionName,
					LevelNumber = level
				}
			};
			var response = SendRequest<DiscoverRequest, Member>(request);
			return response.List;
		}

		public List<Level> GetLevels(string dataSource, string cubeName, string catalogName, string dimensionName = null)
		{
			// A null dimensionName leaves DIMENSION_UNIQUE_NAME out of the serialized restriction,
			// so the request is limited only by catalog and cube.
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_LEVELS, dataSource);
			request.Restrictions.List = new List<Restriction>()
			{
				new Restriction()
				{
					CatalogName = catalogName,
					CubeName = cubeName,
					DimensionUniqueName = dimensionName
				}
			};
			var response = SendRequest<DiscoverRequest, Level>(request);
			return response.List;
		}

		public List<Hierarchy> GetHierarchy(string dataSource, string cubeName, string catalogName, string dimensionName)
		{
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_HIERARCHIES, dataSource);
			request.Restrictions.List = new List<Restriction>()
			{
				new Restriction()
				{
					CatalogName = catalogName,
					CubeName = cubeName,
					DimensionUniqueName = dimensionName
				}
			};
			var response = SendRequest<DiscoverRequest, Hierarchy>(request);
			return response.List;
		}

		public List<Function> GetFunctions(string dataSource)
		{
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_FUNCTIONS, dataSource);
			var response = SendRequest<DiscoverRequest, Function>(request);
			var result = response.List;
			// Sorting uses the default string comparer and runs only after the whole response has
			// been read and deserialized.
			return result.OrderBy(f => f.FunctionName).ToList();
		}

		public List<Dimension> GetDimensions(string dataSource, string cubeName, string catalogName)
		{
			var request = CreateDiscoverRequest(RequestType.MDSCHEMA_DIMENSIONS, dataSource);
			request.Restrictions.List = new List<Restriction>()
			{
				new Restriction()
				{
					CatalogName = catalogName,
					CubeName = cubeName
				}
			};
			var response = SendRequest<DiscoverRequest, Dimension>(request);
			var result = response.List;
			// Rows whose DIMENSION_TYPE is 2 are dropped. A row without that element reads as 0
			// and is kept.
			return result.Where(d => d.DimensionType != 2).ToList();
		}

		public IEnumerable<Row> Execute(string dataSource, string mdxStatement, List<Column> columns, bool isPreview, int? maxRowCount = null)
		{
			// The request keeps the default Tabular and SchemaData properties. Because
			// SendExecuteRequest is an iterator, nothing is sent until the caller starts
			// enumerating.
			ExecuteRequest request = new ExecuteRequest();
			request.Properties = new RequestProperties();
			request.Command = new MdxCommand { Statement = mdxStatement };
			request.Properties.List = new List<RequestProperty>
			{
				new RequestProperty()
				{
					DataSourceInfo = dataSource
				}
			};

			return SendExecuteRequest(request, columns, isPreview, maxRowCount);
		}

		public ResultData PreviewExecute(string dataSource, string mdxStatement, int maxRowCount, int maxColumnsCount = -1)
		{
			// The schema request always runs first. When maxColumnsCount is not -1 and the result
			// has more columns than that, RowsSkipped is set and no data request is made; for
			// example, 12 columns with a limit of 10 returns only the columns.
			ResultData resultData = new ResultData();

			List<Column> columns = ExecuteSchema(dataSource, mdxStatement);
			resultData.Columns = columns;

			// Verify Columns Count
			if (maxColumnsCount != -1 && columns.Count > maxColumnsCount)
			{
				resultData.RowsSkipped = true;
				return resultData;
			}

			// Execute with limt of rows
			var rows = Execute(dataSource, mdxStatement, columns, true, maxRowCount);
			resultData.Rows = rows;

			return resultData;
		}

		public IEnumerable<Row> ExecuteData(string dataSource, string mdxStatement, bool isPreview)
		{
			// This makes two round trips: the schema request supplies the columns, and then the
			// data is streamed with no row limit.
			var columns = ExecuteSchema(dataSource, mdxStatement);
			var rows = Execute(dataSource, mdxStatement, columns, false);
			return rows;
		}

		public List<Column> ExecuteSchema(string dataSource, string mdxStatement)
		{
			ExecuteRequest request = new ExecuteRequest();
			request.Properties = new RequestProperties();
			request.Command = new MdxCommand { Statement = mdxStatement };
			request.Properties.List = new List<RequestProperty>
			{
				new RequestProperty()
				{
					DataSourceInfo = dataSource,
					Content = "Schema"
				}
			};

			return SendExecuteSchemaRequest(request);
		}

		/// <summary>
		/// The response is read forward only until an element whose qualified name is root or
		/// SOAP-ENV:Fault appears. The prefix must match exactly, because reader.Name includes it.
		/// </summary>
		public List<Column> SendExecuteSchemaRequest(ExecuteRequest request)
		{
			List<Column> result = new List<Column>();
			var connect = CreateRequest(request, true);
			HttpWebResponse httpWebResponse = connect.GetResponse() as HttpWebResponse;
			using (XmlReader reader = XmlReader.Create(httpWebResponse.GetResponseStream()))
			{
				bool isFault = false;
				bool isResult = false;
				while (!isFault && !isResult && !reader.EOF)
				{
					reader.Read();
					isResult = reader.Name == "root";
					isFault = reader.Name == "SOAP-ENV:Fault";
				}

				if (isResult)
				{
					if (reader.ReadToFollowing("xsd:schema"))
					{
						using (var schemaReader = reader.ReadSubtree())
						{
							// The first xsd:complexType is passed over, and the columns are read
							// from the sequence inside the second one.
							if (schemaReader.ReadToFollowing("xsd:complexType"))
							{
								if (schemaReader.ReadToFollowing("xsd:complexType"))
								{
									if (schemaReader.ReadToFollowing("xsd:sequence"))
									{
										schemaReader.Read();
										// Every element node in the sequence subtree becomes a
										// column, in document order. SendExecuteRequest later
										// relies on this order when it aligns cells.
										while (!schemaReader.EOF)
										{
											if (schemaReader.NodeType == XmlNodeType.Element)
											{
												string name = schemaReader.GetAttribute("name");
												string typeName = schemaReader.GetAttribute("type");
												// For example, a sql:field of
												// [Date].[Year].[MEMBER_CAPTION] loses the suffix
												// and then the brackets, which gives the caption
												// Date.Year.
												string caption = schemaReader.GetAttribute("sql:field");
												caption = caption.Replace(".[MEMBER_CAPTION]", "").Replace("[", "").Replace("]", "");

												result.Add(new Column()
												{
													Caption = caption,
													Type = typeName,
													Name = name
												});
											}
											schemaReader.Read();
										}
									}
								}
							}
						}
					}
				}
				else if (isFault)
				{
					// A fault without a faultstring descendant is not raised, and the method
					// returns an empty column list.
					if (reader.ReadToDescendant("faultstring"))
					{
						string fault = WebUtility.HtmlDecode(reader.ReadElementContentAsString());
						connect.Abort();
						httpWebResponse.Close();
						throw new XMLARequestProcessingException(fault);
					}
				}
			}
			// Both the request and the response are released, after a fault too.
			connect.Abort();
			httpWebResponse.Close();
			return result;
		}

		/// <summary>
		/// Iterator method: the connection stays open while the caller enumerates, and is closed
		/// early once the preview limit is hit; the response is released however the enumeration ends.
		/// </summary>
		public IEnumerable<Row> SendExecuteRequest(ExecuteRequest request, List<Column> columns, bool isPreview, int? maxRowCount = null)
		{
			// Every yielded row has exactly columns.Count cells, and a column the row omits gets
			// an empty string.
			var connect = CreateRequest(request, true);
			using (HttpWebResponse httpWebResponse = connect.GetResponse() as HttpWebResponse)
			using (XmlReader reader = XmlReader.Create(httpWebResponse.GetResponseStream()))
			{
				bool isFault = false;
				bool isResult = false;
				while (!isFault && !isResult && !reader.EOF)
				{
					reader.Read();
					isResult = reader.Name == "root";
					isFault = reader.Name == "SOAP-ENV:Fault";
				}

				if (isResult)
				{
					if (reader.ReadToFollowing("row"))
					{
						Row row = new Row();
						int rowIndex = 0;	// Current processed XML row index
						int columnIndex = 0;	// Current column index
						bool positioned = false;	// Reader already on the next node

						while (!reader.EOF)
						{
							if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.EndElement)
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Each row element starts a new Row. The Row built before the
									// loop is replaced at once, because the reader is already on
									// the first row element.
									if (reader.Name == "row")
									{
										row = new Row();
										row.Cells = new List<string>();
										columnIndex = 0;
									}
									if (reader.Name != "row")
									{
										// Columns are scanned forward from columnIndex, and each
										// skipped column gets an empty cell. With columns A, B and
										// C, a row that holds only C gives "", "" and then its
										// value. An element that matches no remaining column fills
										// the rest of the row with empties and is not read.
										while (columnIndex < columns.Count)
										{
											if (columns[columnIndex].Name != reader.Name)
											{
												columnIndex++;
												row.Cells.Add(string.Empty);
											}
											else
											{
												// ReadElementContentAsString already moves past the
												// end element onto the next node, so the Read at the
												// end of the loop is skipped once.
												row.Cells.Add(reader.ReadElementContentAsString());
												columnIndex++;
												positioned = true;
												break;
											}
										}
									}
								}
								else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "row")
								{
									// Empty cells left out after the last element get an empty
									// string too.
									while (row.Cells.Count < columns.Count)
									{
										row.Cells.Add(string.Empty);
									}
									// rowIndex counts the rows already yielded. With maxRowCount
									// 3, rows 0 to 2 are yielded, and the fourth closing row tag
									// aborts the connection and leaves the loop. Without preview
									// or without a limit, every row is yielded.
									if (isPreview && maxRowCount != null && rowIndex > maxRowCount - 1)
									{
										connect.Abort();
										httpWebResponse.Close();
										break;
									}
									else
									{
										yield return row;
									}
									rowIndex++;
								}
							}
							if (!positioned)
							{
								reader.Read();
							}
							positioned = false;
						}
					}
				}
				else if (isFault)
				{
					// The reader and response are closed before the exception leaves the iterator,
					// and the using blocks then dispose them again on the way out.
					if (reader.ReadToDescendant("faultstring"))
					{
						connect.Abort();
						httpWebResponse.Close();
						throw new XMLARequestProcessingException(WebUtility.HtmlDecode(reader.ReadElementContentAsString()));
					}
				}
			}
		}

		private ResponseCollection<TResponse> SendRequest<TRequest, TResponse>(TRequest request)
		{
			// The whole body is read as UTF-8 text before deserializing, because Deserialize needs
			// the complete document to look for a fault first.
			var connect = CreateRequest(request, false);
			HttpWebResponse httpWebResponse = connect.GetResponse() as HttpWebResponse;
			ResponseCollection<TResponse> result;
			using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
			{
				string text = streamReader.ReadToEnd();
				result = this.Deserialize<TResponse>(text);
			}
			connect.Abort();
			httpWebResponse.Close();
			return result;
		}

		private DiscoverRequest CreateDiscoverRequest(RequestType requestType, string dataSource)
		{
			// Restrictions is created with a null list. Callers that need restrictions assign the
			// list after this returns.
			DiscoverRequest result = new DiscoverRequest();
			result.RequestType = requestType.ToString();
			result.Restrictions = new Restrictions();
			result.Properties = new RequestProperties();
			result.Properties.List = new List<RequestProperty>
			{
				new RequestProperty()
				{
					DataSourceInfo = dataSource
				}
			};
			return result;
		}

		/// <summary>
		/// No namespaces argument is passed, so XmlSerializer adds its default xsi and xsd
		/// declarations to the root element. The XML declaration is omitted so that the fragment
		/// can sit inside the SOAP body.
		/// </summary>
		private string Serialize(object obj)
		{
			StringBuilder stringBuilder = new StringBuilder();
			using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings
			{
				OmitXmlDeclaration = true,
				Encoding = Encoding.UTF8
			}))
			{
				var ser = new XmlSerializer(obj.GetType());
				ser.Serialize(xmlWriter, obj);
				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// The text is parsed twice: first into an XmlDocument to look for a fault, then forward to
		/// the first root element, which XmlSerializer reads as a ResponseCollection&lt;T&gt;. If
		/// there is no root element, a newly constructed collection is returned.
		/// </summary>
		private ResponseCollection<T> Deserialize<T>(string xml)
		{
			CheckError(xml);
			ResponseCollection<T> data = new ResponseCollection<T>();
			using (TextReader textReader = new StringReader(xml))
			{
				using (XmlReader xmlReader = XmlReader.Create(textReader))
				{
					var serializer = new XmlSerializer(typeof(ResponseCollection<T>));

					if (xmlReader.ReadToDescendant("root"))
					{
						data = serializer.Deserialize(xmlReader) as ResponseCollection<T>;
					}
				}
			}
			return data;
		}

		private void CheckError(string xml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xml);
			CheckError(xmlDoc);
		}

		/// <summary>
		/// The fault is found by namespace URI, so any prefix matches here, unlike the prefixed
		/// name checks in the streaming readers. faultstring is looked up as an unqualified child
		/// of the fault.
		/// </summary>
		private void CheckError(XmlDocument xmlDoc)
		{
			XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
			namespaceManager.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
			XmlNode faultNode = xmlDoc.SelectSingleNode("//SOAP-ENV:Fault", namespaceManager);
			if (faultNode != null)
			{
				XmlNode xmlNode = faultNode.SelectSingleNode("faultstring");
				if (xmlNode != null)
				{
					throw new XMLARequestProcessingException(WebUtility.HtmlDecode(xmlNode.InnerText));
				}
			}
		}

		/// <summary>
		/// The body is written before the method returns, so callers only need to call GetResponse.
		/// Timeouts are in milliseconds: 10,000,000 (about 2.8 hours) for MDX execution and 100,000
		/// (100 seconds) for other calls.
		/// </summary>
		private HttpWebRequest CreateRequest<TRequest>(TRequest request, bool isMDXExecution)
		{
			HttpWebRequest httpWebRequest = WebRequest.Create(Url) as HttpWebRequest;
			httpWebRequest.Method = "POST";
			string login = string.IsNullOrEmpty(Login) ? defaultLoginAndPassword : Login;
			string password = string.IsNullOrEmpty(Password) ? defaultLoginAndPassword : Password;
			httpWebRequest.Credentials = new NetworkCredential(login, password);
			httpWebRequest.ContentType = "text/xml; charset=utf-8";
			httpWebRequest.Accept = "text/xml";
			httpWebRequest.KeepAlive = false;

			if (isMDXExecution)
			{
				httpWebRequest.Timeout = 10000000;
				httpWebRequest.ReadWriteTimeout = 10000000;
			}

			else
			{
				httpWebRequest.Timeout = 100000;
				httpWebRequest.ReadWriteTimeout = 100000;
			}

			// ContentLength is the UTF-8 byte count, which is larger than the character count when
			// the request holds non-ASCII text.
			string s = string.Format(requestFormat, Serialize(request));
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			httpWebRequest.ContentLength = bytes.Length;
			using (Stream requestStream = httpWebRequest.GetRequestStream())
			{
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Flush();
			}

			return httpWebRequest;
		}
	}
}
