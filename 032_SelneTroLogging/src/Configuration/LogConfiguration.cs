using System.Xml.Linq;
using SelneTro.Logging.Configuration.Filters;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// encapsulates the data that should pass through the log4net configuration filter pipe
    /// </summary>
    public class LogConfiguration
    {
        /// <summary>
        /// LocalConfig is present
        /// </summary>
        public bool IsLocalConfigPresent { get; set; }

        /// <summary>
        /// LocalConfig is valid, contains valid .xml and contians required elements
        /// </summary>
        public bool IsLocalConfigValid { get; set; }

        /// <summary>
        /// Contains the actual XElement with the xml configuration which is passed to the XmlConfigurator of log4net.
        /// </summary>
        public XElement ConfigurationElement { get; set; }

        /// <summary>
        /// Any errormessages which shall be written to disk
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
