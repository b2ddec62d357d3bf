using System.Xml.Linq;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Configurator wrapper over log4net XmlConfigurator
    /// </summary>
    public class XmlConfiguratorWrapper : IXmlConfiguratorWrapper
    {
        /// <summary>
        /// Configures the using the XML <seealso cref="XElement"/>
        /// </summary>
        public void Configure(XElement xelement)
        {
            // Every call applies the whole element to the default log4net repository, on whichever
            // thread asked for reconfiguration.
            global::log4net.Config.XmlConfigurator.Configure(global::log4net.LogManager.GetRepository(), xelement.ToXmlElement());
        }
    }
}
