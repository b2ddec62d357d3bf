/*
 * Json.NET converter that writes an IQSLogPayload as one JSON object. Column values come first,
 * then Message and MessageId. Next is an Exception array of messages from outermost to innermost,
 * then a StackTrace array in which each exception's frames follow a heading string. Members that
 * are null are left out rather than written as null. Reading JSON with this converter throws
 * NotSupportedException.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Logging
{
    public class PayloadJsonSerializer : JsonConverter
    {
        /// <summary>
        /// Property names and heading strings written into the output; changing them changes the
        /// JSON that consumers read.
        /// </summary>
        public static readonly string MESSAGE = "Message";
        public static readonly string MESSAGE_ID = "MessageId";
        public static readonly string EXCEPTION = "Exception";
        public static readonly string STACK_TRACE = "StackTrace";
        public static readonly string OUTER_EXCEPTION_STACK_TRACE = "Outer Exception Stack Frames";
        public static readonly string INNER_EXCEPTION_STACK_TRACE = "Inner Exception Stack Frames";

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var payloadValue = value as IQSLogPayload;
            writer.WriteStartObject();
            // Each column becomes its own top-level property, written before the fixed properties;
            // an empty or null Columns writes none.
            if (payloadValue.Columns != null && payloadValue.Columns.Count > 0)
                foreach (var kvp in payloadValue.Columns)
                {
                    writer.WritePropertyName(kvp.Key);
                    serializer.Serialize(writer, kvp.Value);
                }

            if (payloadValue.Message != null)
            {
                writer.WritePropertyName(MESSAGE);
                serializer.Serialize(writer, payloadValue.Message);
            }

            if (payloadValue.MessageId != null)
            {
                writer.WritePropertyName(MESSAGE_ID);
                serializer.Serialize(writer, payloadValue.MessageId);
            }

            if (payloadValue.Exception != null)
            {
                writer.WritePropertyName(EXCEPTION);
                // The array holds the outer message first, then one entry per InnerException: for
                // A wrapping B it holds A's message, then B's. A null Message is written as a JSON
                // null.
                writer.WriteStartArray();

                serializer.Serialize(writer, payloadValue.Exception.Message?.ToString());

                Exception outerException = payloadValue.Exception;
                while (outerException.InnerException != null)
                {
                    serializer.Serialize(writer, outerException.InnerException.Message?.ToString());
                    outerException = outerException.InnerException;
                }

                writer.WriteEndArray();
            }

            if (payloadValue.StackTrace != null)
            {
                writer.WritePropertyName(STACK_TRACE);
                writer.WriteStartArray();

                // Position 0 is the outer exception's trace and later entries are inner ones,
                // matching the order QSLogPayload builds the list in.
                var framePosition = 0;
                foreach (var frames in payloadValue.StackTrace)
                {
                    if (framePosition == 0)
                    {
                        serializer.Serialize(writer, OUTER_EXCEPTION_STACK_TRACE);
                    }
                    else
                    {
                        // Inner headings differ only by the position number appended after a
                        // space, starting at 1 for the first inner exception.
                        serializer.Serialize(writer, INNER_EXCEPTION_STACK_TRACE + " " + framePosition.AsInvariant());
                    }

                    for (var i = 0; i < frames.FrameCount; i++)
                    {
                        // Every frame is written as its own string, directly after its heading, so
                        // the array mixes headings and frame lines.
                        serializer.Serialize(writer, frames.GetFrame(i)?.ToString());
                    }

                    framePosition++;
                }

                writer.WriteEndArray();
            }

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // Any attempt to read JSON with this converter throws.
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ILogData);
        }
    }
}
