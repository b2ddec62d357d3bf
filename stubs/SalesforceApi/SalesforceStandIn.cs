// Stand-in for the Salesforce API, which cannot be had here. Serves HTTPS on 127.0.0.1 (its
// certificate standin.pfx, issued to 127.0.0.1; the client trusts standin.crt) from the
// organization in a data file (Soql.cs):
//   SOAP partner API, POST /services/Soap/u/<version>: login (user name, password + security
//   token), describeGlobal, describeSObject, query, queryAll, queryMore (pages of the file's
//   pageSize), a SOAP fault (code and string) for a wrong login, session, object, field or query;
//   Bulk API, /services/async/<version>/job[/<id>[/batch[/<id>[/result[/<id>]]]]] with the
//   X-SFDC-Session header: create and close a query job, add a batch (the query is run at once),
//   batch status and list, the batch's result list and its CSV (gzip when the client asks).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SalesforceApi
{
    public class SalesforceStandIn : IDisposable
    {
        private static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Partner = "urn:partner.soap.sforce.com";
        private static readonly XNamespace Sf = "urn:sobject.partner.soap.sforce.com";
        private static readonly XNamespace Fault = "urn:fault.partner.soap.sforce.com";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace Dataload = "http://www.force.com/2009/06/asyncapi/dataload";

        private readonly Org org;
        private readonly X509Certificate2 certificate;
        private readonly TcpListener listener;
        private readonly object sync = new object();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly Dictionary<string, Cursor> cursors = new Dictionary<string, Cursor>();
        private readonly Dictionary<string, Job> jobs = new Dictionary<string, Job>();
        private int requests;
        private int ids;

        public SalesforceStandIn(string dataFile, string certificateFile, int port)
        {
            org = new Org(dataFile);
            certificate = new X509Certificate2(certificateFile, string.Empty);
            listener = new TcpListener(IPAddress.Loopback, port);
            Port = port;
        }

        public int Port { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        /// <summary>One request per connection: the reply closes it.</summary>
        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (var stream = new SslStream(client.GetStream()))
                {
                    stream.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                    var requestLine = ReadLine(stream).Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line; (line = ReadLine(stream)).Length > 0;) headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
                    if (headers.TryGetValue("Expect", out var expect) && expect.Contains("100")) Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    var body = Encoding.UTF8.GetString(ReadBody(stream, headers));
                    int status;
                    string contentType, text;
                    lock (sync)
                    {
                        requests++;
                        text = Answer(requestLine[0], requestLine[1], headers, body, out status, out contentType);
                    }
                    Console.WriteLine(requestLine[0] + " " + requestLine[1] + " " + status);
                    var bytes = Encoding.UTF8.GetBytes(text);
                    bool gzip = headers.TryGetValue("Accept-Encoding", out var encoding) && encoding.Contains("gzip");
                    if (gzip)
                    {
                        var packed = new MemoryStream();
                        using (var zip = new GZipStream(packed, CompressionMode.Compress)) zip.Write(bytes, 0, bytes.Length);
                        bytes = packed.ToArray();
                    }
                    Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + contentType
                        + "\r\nContent-Length: " + bytes.Length + (gzip ? "\r\nContent-Encoding: gzip" : string.Empty) + "\r\nConnection: close\r\n\r\n"));
                    Write(stream, bytes);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Salesforce stand-in: " + e.Message);
            }
        }

        private string Answer(string method, string path, Dictionary<string, string> headers, string body, out int status, out string contentType)
        {
            status = 200;
            contentType = "text/xml; charset=utf-8";
            if (path.StartsWith("/services/Soap/u/"))
            {
                try
                {
                    return Envelope(true, Soap(path.Split('/')[4], XDocument.Parse(body).Root)).ToString(SaveOptions.DisableFormatting);
                }
                catch (SalesforceException e)
                {
                    status = 500;
                    return Envelope(false, new XElement(Env + "Fault", new XAttribute(XNamespace.Xmlns + "sf", Fault), new XElement("faultcode", "sf:" + e.Code), new XElement("faultstring", e.Code + ": " + e.Message))).ToString(SaveOptions.DisableFormatting);
                }
            }
            if (path.StartsWith("/services/async/"))
            {
                contentType = "application/xml";
                try
                {
                    return Bulk(method, path.Substring("/services/async/".Length).Split('/'), headers, body, ref contentType);
                }
                catch (SalesforceException e)
                {
                    status = 400;
                    return new XElement(Dataload + "error", new XElement(Dataload + "exceptionCode", e.Code), new XElement(Dataload + "exceptionMessage", e.Message)).ToString();
                }
            }
            status = 404;
            return string.Empty;
        }

        /// <summary>A reply carries the API use so far in its header; a fault goes without header, its body first.</summary>
        private XElement Envelope(bool reply, XElement content)
        {
            return new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Env), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                reply ? new object[] { new XAttribute("xmlns", Partner), new XAttribute(XNamespace.Xmlns + "sf", Sf) } : null,
                reply ? new XElement(Env + "Header", new XElement(Partner + "LimitInfoHeader", new XElement(Partner + "limitInfo", E("current", requests), E("limit", 15000), E("type", "API REQUESTS")))) : null,
                new XElement(Env + "Body", content));
        }

        private XElement Soap(string version, XElement request)
        {
            var call = request.Element(Env + "Body").Elements().First();
            var name = call.Name.LocalName;
            if (name == "login")
            {
                if (Child(call, "username") != org.Username || Child(call, "password") != org.Password + org.Token)
                {
                    throw new SalesforceException("INVALID_LOGIN", "Invalid username, password, security token; or user locked out.");
                }
                // A session stays valid until the process ends; the service lets sessions expire.
                var session = "00D" + Guid.NewGuid().ToString("N");
                sessions.Add(session);
                return new XElement(Partner + "loginResponse", new XElement(Partner + "result", E("serverUrl", "https://127.0.0.1:" + Port + "/services/Soap/u/" + version + "/00D000000000001"), E("sessionId", session)));
            }
            var header = request.Element(Env + "Header");
            if (header == null || !sessions.Contains(Child(header.Descendants().FirstOrDefault(e => e.Name.LocalName == "SessionHeader"), "sessionId") ?? string.Empty))
            {
                throw new SalesforceException("INVALID_SESSION_ID", "Invalid Session ID found in SessionHeader: Illegal Session");
            }
            XElement result;
            switch (name)
            {
                case "describeGlobal":
                    // Each object gets only name and queryable; the real describeGlobal gives many
                    // more attributes.
                    result = new XElement(Partner + "result", org.Types.Select(t => new XElement(Partner + "sobjects", E("name", t.Name), E("queryable", t.Queryable))));
                    break;
                case "describeSObject":
                    result = Describe(org.Type(Child(call, "sObjectType")));
                    break;
                case "query":
                // queryAll returns the same records as query; the service adds deleted and
                // archived records to queryAll.
                case "queryAll":
                    var query = SoqlQuery.Parse(Child(call, "queryString"));
                    var type = org.Type(query.Object);
                    var locator = "01g" + ++ids;
                    cursors[locator] = new Cursor { Records = query.Run(org, type, type.Records).Select(r => Record(Partner + "records", type, r, query.Selections)).ToList() };
                    result = Page(locator);
                    break;
                case "queryMore":
                    result = Page(Child(call, "queryLocator"));
                    break;
                default:
                    throw new SalesforceException("UNKNOWN_EXCEPTION", "The stand-in does not answer " + name + ".");
            }
            return new XElement(Partner + (name + "Response"), result);
        }

        private XElement Describe(SObjectType type)
        {
            return new XElement(Partner + "result",
                type.Children.Select(c => new XElement(Partner + "childRelationships", E("childSObject", c.Object), E("field", c.Field), E("relationshipName", c.Name))),
                type.Fields.Select(f => new XElement(Partner + "fields", E("name", f.Name), f.ReferenceTo == null ? null : E("referenceTo", f.ReferenceTo),
                    f.Relationship == null ? Nil(Partner + "relationshipName") : E("relationshipName", f.Relationship), E("soapType", SoapType(f.Type)), E("type", f.Type))),
                E("name", type.Name), E("queryable", type.Queryable));
        }

        private static string SoapType(string type)
        {
            switch (type)
            {
                case "id":
                case "reference": return "tns:ID";
                case "boolean": return "xsd:boolean";
                case "currency":
                case "percent":
                case "double": return "xsd:double";
                case "int": return "xsd:int";
                case "date": return "xsd:date";
                case "datetime": return "xsd:dateTime";
                case "time": return "xsd:time";
                case "base64": return "xsd:base64Binary";
                case "address":
                case "location": return "tns:" + type;
                default: return "xsd:string";
            }
        }

        /// <summary>The next page of a query's records; the locator goes once the last page is out.</summary>
        private XElement Page(string locator)
        {
            if (locator == null || !cursors.TryGetValue(locator, out var cursor)) throw new SalesforceException("INVALID_QUERY_LOCATOR", "invalid query locator");
            // The page size comes only from the data file; a QueryOptions batch size in the
            // request is ignored, unlike the service.
            var page = cursor.Records.Skip(cursor.Offset).Take(org.PageSize).ToList();
            cursor.Offset += page.Count;
            bool done = cursor.Offset >= cursor.Records.Count;
            if (done) cursors.Remove(locator);
            return new XElement(Partner + "result", new XAttribute(Xsi + "type", "QueryResult"), E("done", done), done ? Nil(Partner + "queryLocator") : E("queryLocator", locator), page, E("size", cursor.Records.Count));
        }

        /// <summary>A record as the partner API writes it: its type, then each selected field, parent record or child query result.</summary>
        private XElement Record(XName name, SObjectType type, Dictionary<string, string> record, List<Selection> selections)
        {
            return new XElement(name, new XAttribute(Xsi + "type", "sf:sObject"), new XElement(Sf + "type", type.Name), selections.Select(s =>
            {
                if (s.Subquery != null)
                {
                    var child = org.Child(type, s.Name);
                    var childType = org.Type(child.Object);
                    record.TryGetValue("Id", out var id);
                    var rows = s.Subquery.Run(org, childType, childType.Records.Where(r => r.TryGetValue(child.Field, out var parentId) && parentId == id));
                    // All child records come in one result marked done; the service can page a
                    // long child list with a locator of its own.
                    return rows.Count == 0 ? Nil(Sf + child.Name) : new XElement(Sf + child.Name, new XAttribute(Xsi + "type", "QueryResult"), E("done", true), Nil(Partner + "queryLocator"),
                        rows.Select(r => Record(Partner + "records", childType, r, s.Subquery.Selections)), E("size", rows.Count));
                }
                if (s.Fields != null)
                {
                    var parent = org.Parent(type, record, s.Name, out var parentType);
                    return parent == null ? Nil(Sf + s.Name) : Record(Sf + org.Reference(type, s.Name).Relationship, parentType, parent, s.Fields);
                }
                var field = type.Field(s.Name);
                return record.TryGetValue(field.Name, out var value) ? new XElement(Sf + field.Name, value) : Nil(Sf + field.Name);
            }));
        }

        private string Bulk(string method, string[] path, Dictionary<string, string> headers, string body, ref string contentType)
        {
            if (!headers.TryGetValue("X-SFDC-Session", out var session) || !sessions.Contains(session)) throw new SalesforceException("InvalidSessionId", "Invalid session id");
            Job job;
            if (path.Length == 2 && method == "POST")
            {
                var info = XElement.Parse(body);
                job = new Job { Id = "750" + ++ids, Object = Child(info, "object"), Operation = Child(info, "operation"), State = "Open" };
                jobs[job.Id] = job;
                return JobInfo(job);
            }
            if (path.Length < 3 || !jobs.TryGetValue(path[2], out job)) throw new SalesforceException("InvalidJob", "Invalid job id");
            if (path.Length == 3)
            {
                if (method == "POST") job.State = Child(XElement.Parse(body), "state") ?? job.State;
                return JobInfo(job);
            }
            if (path.Length == 4 && method == "GET") return new XElement(Dataload + "batchInfoList", job.Batches.Select(BatchInfo)).ToString();
            if (path.Length == 4) return BatchInfo(AddBatch(job, body)).ToString();
            var batch = job.Batches.FirstOrDefault(b => b.Id == path[4]) ?? throw new SalesforceException("InvalidBatch", "Invalid batch id");
            if (path.Length == 5) return BatchInfo(batch).ToString();
            // One result per batch, its id the batch id with 752 for the prefix (batch 7513 gives
            // 7523); the service may split a large result into several.
            if (path.Length == 6) return new XElement(Dataload + "result-list", batch.Csv == null ? null : new XElement(Dataload + "result", "752" + batch.Id.Substring(3))).ToString();
            contentType = "text/csv; charset=UTF-8";
            return batch.Csv;
        }

        /// <summary>Runs the batch's query at once: the CSV of its paths, or the batch fails with the reason.</summary>
        private Batch AddBatch(Job job, string query)
        {
            if (job.State != "Open") throw new SalesforceException("InvalidJobState", "Job " + job.Id + " is not open");
            // The batch is Completed or Failed at once and is never Queued or InProgress, as it is
            // on the service while the query runs.
            var batch = new Batch { Id = "751" + ++ids, State = "Completed" };
            job.Batches.Add(batch);
            try
            {
                var soql = SoqlQuery.Parse(query);
                if (!string.Equals(soql.Object, job.Object, StringComparison.OrdinalIgnoreCase)) throw new SalesforceException("InvalidBatch", "The query's object is not the job's object " + job.Object);
                if (soql.Selections.Any(s => s.Subquery != null)) throw new SalesforceException("FeatureNotEnabled", "Aggregate Relationships not supported in Batch Query");
                var type = org.Type(soql.Object);
                var rows = soql.Run(org, type, type.Records);
                Func<string, string> quote = v => v == null ? string.Empty : "\"" + v.Replace("\"", "\"\"") + "\"";
                batch.Csv = string.Join(",", soql.Paths.Select(quote)) + "\n" + string.Concat(rows.Select(r => string.Join(",", soql.Paths.Select(p => quote(org.Value(type, r, p)))) + "\n"));
                batch.Processed = rows.Count;
            }
            catch (SalesforceException e)
            {
                batch.State = "Failed";
                batch.StateMessage = e.Code + " : " + e.Message;
            }
            return batch;
        }

        private string JobInfo(Job job)
        {
            return new XElement(Dataload + "jobInfo", new XElement(Dataload + "id", job.Id), new XElement(Dataload + "operation", job.Operation), new XElement(Dataload + "object", job.Object),
                new XElement(Dataload + "state", job.State), new XElement(Dataload + "contentType", "CSV"), new XElement(Dataload + "numberBatchesTotal", job.Batches.Count)).ToString();
        }

        private XElement BatchInfo(Batch batch)
        {
            return new XElement(Dataload + "batchInfo", new XElement(Dataload + "id", batch.Id), new XElement(Dataload + "state", batch.State),
                batch.StateMessage == null ? null : new XElement(Dataload + "stateMessage", batch.StateMessage),
                new XElement(Dataload + "numberRecordsProcessed", batch.Processed), new XElement(Dataload + "numberRecordsFailed", 0));
        }

        private static XElement E(string name, object value)
        {
            return new XElement(Partner + name, value is bool b ? (b ? "true" : "false") : value);
        }

        private static XElement Nil(XName name)
        {
            return new XElement(name, new XAttribute(Xsi + "nil", "true"));
        }

        private static string Child(XElement element, string name)
        {
            return (string)element?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) >= 0 && b != '\n';) if (b != '\r') line.Append((char)b);
            return line.ToString();
        }

        /// <summary>The body by its Content-Length, or in chunks.</summary>
        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
        {
            var body = new MemoryStream();
            if (headers.TryGetValue("Content-Length", out var length)) Copy(stream, body, int.Parse(length));
            else if (headers.TryGetValue("Transfer-Encoding", out var encoding) && encoding.Contains("chunked"))
            {
                for (int size; (size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16)) > 0; ReadLine(stream)) Copy(stream, body, size);
                ReadLine(stream);
            }
            return body.ToArray();
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            for (int read; count > 0 && (read = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0; count -= read) to.Write(buffer, 0, read);
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        private class Cursor
        {
            public List<XElement> Records;
            public int Offset;
        }

        private class Job
        {
            public string Id, Object, Operation, State;
            public List<Batch> Batches = new List<Batch>();
        }

        private class Batch
        {
            public string Id, State, StateMessage, Csv;
            public int Processed;
        }
    }
}
