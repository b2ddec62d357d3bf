using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Installed ODBC drivers.
    /// </summary>
    [ValueClass]
    public interface IOdbcDsn
    {
        /// <summary>
        /// TR:
        /// The name of the driver.
        /// </summary>
        [JsonProperty(PropertyName = "qName")]
        string Name { get; set; }

        /// <summary>
        /// TR:
        /// Description of the driver.
        /// </summary>
        [JsonProperty(PropertyName = "qDescription")]
        string Description { get; set; }

        /// <summary>
        /// TR:
        /// <c>True</c> 32 bit driver, <c>false</c> 64 bit driver.
        /// </summary>
        [JsonProperty(PropertyName = "qBit32")]
        bool Bit32 { get; set; }

        /// <summary>
        /// TR:
        /// <c>True</c> only current user can use this DSN, <c>false</c> all users can use this DSN.
        /// </summary>
        [JsonProperty(PropertyName = "qUserOnly")]
        bool UserOnly { get; set; }
    }
}
