/*
 * Turns a QvxRequest into the UTF-8 XML bytes sent on the command pipe, ending with one zero byte.
 * The caller may swap in other parameters for serialization only, and the request gets its own
 * parameters back afterwards.
 */
using System.IO;
using System.Text;
using System.Xml;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc.QvConnect
{
    public static class QvxCommands
    {
        /// <summary>
        /// An empty parameters array keeps the request's own parameters; otherwise they replace
        /// them only while the XML is generated.
        /// </summary>
        public static byte[] PrepareCommandData(QvxRequest request, params string[] parameters)
        {
            var originalParams = request.Parameters;
            if (parameters.Length > 0)
                request.Parameters = parameters;
            var data = GetDataFromRequest(request);
            request.Parameters = originalParams;
            return data;
        }

        private static byte[] GetDataFromRequest(QvxRequest request)
        {
            using (var memStream = new MemoryStream())
            {
                using (var xmlWriter = new XmlTextWriter(memStream, Encoding.UTF8))
                {
                    request.GenerateXML(xmlWriter);
                    // Flushing first puts all XML bytes into the stream before the zero byte is
                    // added after them.
                    xmlWriter.Flush();
                    memStream.Flush();
                    memStream.WriteByte(0);
                    return memStream.ToArray();
                }
            }
        }
    }
}
