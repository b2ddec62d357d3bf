/*
 * Recording of one HTTP exchange: request and response recordings, server name, total time and
 * exception. Custom values are added as objects but exposed as a list of strings per key. It can
 * attach a live response or duplicate the response from another recording.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpRecording : IRecording
    {
        HttpRequestRecording Request { get; }
        HttpResponseRecording Response { get; }
        string ServerName { get; set; }
        TimeSpan TotalTime { get; set; }
        Exception Exception { get; set; }
        IDictionary<string, List<string>> CustomValues { get;  }

        void AddCustomValue(string key, object value);
        void WithResponse(IHttpListenerResponseWrapper httpResponse);

        bool DuplicateResponseFrom(IHttpRecording sourceRecording);
    }
}
