using System;
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// Represents the result of a parsing of a Multipart Formdata as hosted in a http request
    /// </summary>
    public interface IFormdataContainer : IDisposable
    {
        /// <summary>
        /// Parts may wrap request streams, so dispose the container only after reading every part.
        /// </summary>
        IEnumerable<IFormdataPart> FormdataParts { get; }
    }
}
