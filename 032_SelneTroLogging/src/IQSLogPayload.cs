/*
 * Internal view of a log payload: extra columns, message, optional message id, exception and stack
 * traces, with PayloadJsonSerializer attached as its Json.NET converter.
 */
using System;
using Newtonsoft.Json;

namespace SelneTro.Logging
{
    [JsonConverter(typeof(PayloadJsonSerializer))]
    internal interface IQSLogPayload
    {
        System.Collections.Generic.Dictionary<string, string> Columns { get; }
        object Message { get; }
        Guid? MessageId { get; }
        Exception Exception { get; }
        System.Collections.Generic.List<System.Diagnostics.StackTrace> StackTrace { get; }
    }
}
