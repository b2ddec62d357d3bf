/*
 * Supplies XElements loaded from a file path or parsed from text.
 */
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Xml
{
    public interface IXelementProvider
    {
        XElement LoadXelement(string filePath);
        XElement ParseXelement(string text);
    }
}
