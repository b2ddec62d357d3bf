using System.Linq;
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    /// <summary>
    /// Necssary both for determining if we got
    /// a null value from serialisation, as opposed to
    /// just an empty value.
    /// 
    /// And also because C# has no full 4-value bool so its hard to distinguish in some cases.
    /// </summary>
    public class SerialisationServiceResult<T>
    {
        /// <summary>
        /// Shared instance: never change its fields, as every caller that got NotFound would see
        /// the change.
        /// </summary>
        public static readonly SerialisationServiceResult<T> NotFound = new SerialisationServiceResult<T>() { WasFound = false };

        public T Value;
        public bool WasFound;

        /// <summary>
        /// Returns this result, or a new result when called on the shared NotFound instance.
        /// </summary>
        public SerialisationServiceResult<T> SetIfNotFound(T defaultValue)
        {
            if (ReferenceEquals(this, NotFound))
            {
                return new SerialisationServiceResult<T>() { WasFound = false, Value = defaultValue };
            }
            // A found null value is kept as null; the default only replaces a value that was not
            // found.
            if (!WasFound)
            {
                Value = defaultValue;
            }

            return this;
        }
    }
}
