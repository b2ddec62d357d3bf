using System;

namespace Garvovex.Engine
{
    /// <summary>
    /// Indicates that an error occured while binding .NET connector to a universal identifier (uri).
    /// </summary>
    [Serializable]
    public class UriBindingException : Exception
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can raise it; callers can only catch
        /// it.
        /// </summary>
        internal UriBindingException(string message) : base(message)
        {
            
        }
    }
}
