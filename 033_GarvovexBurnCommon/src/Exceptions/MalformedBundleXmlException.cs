using System;

namespace Garvovex.Burn.Common.Exceptions
{
    /// <summary>
    /// Serializable so the exception can cross application-domain boundaries.
    /// </summary>
    [Serializable]
    public class MalformedBundleXmlException : Exception
    {
        public MalformedBundleXmlException(string message) : base(message) { }
    }
}
