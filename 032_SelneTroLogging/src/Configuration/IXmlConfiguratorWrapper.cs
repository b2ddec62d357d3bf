using System.Xml.Linq;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Provides a wrapper around the LogXmlConfigurator
    /// </summary>
    public interface IXmlConfiguratorWrapper
    {
        /// <summary>
        /// Applies the given element as the logging configuration.
        /// </summary>
        void Configure(XElement xelement);
    }
}
