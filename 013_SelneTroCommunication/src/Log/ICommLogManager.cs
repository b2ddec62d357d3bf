namespace SelneTro.Communication.Log
{
    using System;

    /// <summary>
    /// Callers get one logger for each facility and declaring type pair.
    /// </summary>
    public interface ICommLogManager
    {
        /// <summary>
        /// Gets a logger for the given facility and declaring type
        /// </summary>
        ICommLog GetLogger(CommLogFacility facility, Type declaringType);
    }
}
