/*
 * Thin wrapper over XElement.Load and XElement.Parse, so callers can replace XML loading through
 * IXelementProvider.
 */
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Xml
{
    public class XelementProvider : IXelementProvider
    {
        public XElement LoadXelement(string filePath)
        {
            return XElement.Load(filePath);
        }

        public XElement ParseXelement(string text)
        {
            return XElement.Parse(text);
        }
    }
}
