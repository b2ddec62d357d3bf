/*
 * Loads the local configuration file as an XElement and stores it on the shared LogConfiguration,
 * but only when IsLocalConfigValid is already true. Loading goes through the injected element
 * provider. Access, I/O, URI and XML parse failures are caught, recorded as ErrorMessage and set
 * IsLocalConfigValid back to false, so later steps that check the flag skip the file.
 */
using System;
using System.Xml;
using System.IO;
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Configuration.Xml;
using SelneTro.Logging.Utility;
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace SelneTro.Logging.Configuration.Filters
{
    public class LocalConfigurationReader : ILocalConfigurationReader
    {
        private readonly IXelementProvider _xelementProvider;
        private readonly string _path;

        public LocalConfigurationReader(IXelementProvider xelementProvider, string path)
        {
            ParameterUtility.CheckNotNull(xelementProvider, "xElementProvider");
            ParameterUtility.CheckNotNull(path, nameof(path));
            _xelementProvider = xelementProvider;
            _path = path;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void Process(LogConfiguration data)
        {
            // When the flag is false, ConfigurationElement and ErrorMessage are left as they were,
            // so an earlier step's message survives.
            if (!data.IsLocalConfigValid)
            {
                return;
            }

            try
            {
                var filterRoot = _xelementProvider.LoadXelement(_path);
                // This is assigned only after a successful load, so on failure the data object
                // keeps whatever ConfigurationElement it had before.
                data.ConfigurationElement = filterRoot;

            }
            catch (SecurityException e)
            {
                data.ErrorMessage = "There was an error trying to read the file: " + e.Message;
                data.IsLocalConfigValid = false;
            }
            catch (IOException e)
            {
                data.ErrorMessage = "There was an error trying to read the file: " + e.Message;
                data.IsLocalConfigValid = false;
            }
            catch (UriFormatException e)
            {
                data.ErrorMessage = "There was an error trying to read the file: " + e.Message;
                data.IsLocalConfigValid = false;
            }
            catch (XmlException e)
            {
                // XmlException is the malformed-XML case and gets its own message; the other
                // catches share the read-failure text.
                data.ErrorMessage = "There xml of the file was not well formed: " + e.Message;
                data.IsLocalConfigValid = false;
            }
        }
    }
}
