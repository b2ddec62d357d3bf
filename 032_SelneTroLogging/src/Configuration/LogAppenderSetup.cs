using System.Diagnostics.CodeAnalysis;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Wrapper for the setup of a base appender.
    /// </summary>
    public class LogAppenderSetup
    {
        /// <summary>
        /// The log facility.
        /// </summary> 
        public Facility Facility { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogAppenderSetup"/> class.
        /// </summary>
        /// <param name="name">Exact name of the base appender.</param>
        /// <param name="facility">Facility of the log.</param>
        /// <param name="facilityConfig">Facility specific configuration.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public LogAppenderSetup(string name, Facility facility, LogFacilityConfig facilityConfig)
        {
            // The name is checked first, so a null name is reported even when facilityConfig is
            // also null.
            ParameterUtility.CheckNotNull(name, "name");

            // A missing config raises the logging config exception, not ArgumentNullException. The
            // facility value itself is not checked.
            if (facilityConfig == null)
            {
                throw new QSLoggingConfigException("There is no configuration set");
            }

            Name = name;
            Facility = facility;
            // The reference is kept as given. GetConfiguration clones it before handing it out.
            FacilityConfig = facilityConfig;
        }

        /// <summary>
        /// Exact name of the base appender.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Facility specific configuration.
        /// </summary>
        public LogFacilityConfig FacilityConfig { get; private set; }
    }
}
