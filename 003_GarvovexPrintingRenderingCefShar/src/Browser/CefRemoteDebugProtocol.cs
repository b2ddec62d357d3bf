/*
 * Models remote debugging protocol commands and events as typed .NET shapes. Abstract Runtime and
 * Timeline namespaces declare the commands, and nested classes map JSON replies through Json.NET
 * property names. Each Evaluate method is tagged with ReturnTypeAttribute naming the class its
 * response deserializes into. Implicit conversions reduce an evaluation reply to a JToken that
 * holds only a numeric result. Namespaces derive from MarshalByRefObject, so instances can be used
 * through remoting proxies.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    public static class CefRemoteDebugProtocol
    {
        /// <summary>
        /// A method carries at most one response type, and overrides inherit it.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
        internal sealed class ReturnTypeAttribute : Attribute
        {
            public ReturnTypeAttribute(Type returnType)
            {
                this.ReturnType = returnType;
            }
            public Type ReturnType { get; private set; }
        }

        public abstract class Namespace : MarshalByRefObject
        {
            protected Namespace()
            {
            }

            /// <summary>
            /// Mirrors the protocol's remote object, which has a type, an optional subtype and a
            /// value.
            /// </summary>
            protected class RemoteObject
            {
                [JsonProperty("subtype")]
                public String SubType { get; set; }

                [JsonProperty("type")]
                public string Type { get; set; }

                [JsonProperty("value")]
                public object Value { get; set; }

                /// <summary>
                /// Only numbers convert. A RemoteObject with Type "number" and Value 42 becomes the
                /// JToken 42, while any other type, or a null object, yields null.
                /// </summary>
                public static implicit operator JToken(RemoteObject d)
                {
                    if (d == null)
                    {
                        return null;
                    }
                    switch (d.Type)
                    {
                        case "number":
                            return JToken.FromObject(d.Value);

                        default:
                            return null;
                    }
                }
            }
        }

        public abstract class Runtime : Namespace
        {
            /// <summary>
            /// All three Evaluate overloads share the EvaluateResponse reply shape, and the generic
            /// one declares a typed result T.
            /// </summary>
            [ReturnTypeAttribute(typeof(EvaluateResponse))]
            public abstract void Evaluate(string expression, string objectGroup, bool returnByValue);

            [ReturnTypeAttribute(typeof(EvaluateResponse))]
            public abstract void Evaluate(string expression);

            [ReturnTypeAttribute(typeof(EvaluateResponse))]
            public abstract T Evaluate<T>(string expression);

            protected Runtime()
            {
            }

            class EvaluateResponse
            {
                [JsonProperty("result")]
                public RemoteObject Result { get; set; }

                [JsonProperty("wasThrown")]
                public bool WasThrown { get; set; }

                /// <summary>
                /// Chains through RemoteObject's conversion, so a missing reply, a missing result
                /// and any non-numeric value all give null, and WasThrown is not consulted.
                /// </summary>
                public static implicit operator JToken(EvaluateResponse er)
                {
                    if (er == null || er.Result == null)
                    {
                        return null;
                    }
                    return er.Result;
                }
            }
        }

        public abstract class Timeline : Namespace
        {
            public event EventHandler<EventRecordedEventArgs> EventRecorded;

            public class EventRecordedEventArgs
            {
                [JsonProperty("record")]
                public TimelineEvent Record { get; set; }
            }

            /// <summary>
            /// Records nest through Children, while Data and Type stay untyped objects as Json.NET
            /// produces them.
            /// </summary>
            public class TimelineEvent
            {
                [JsonProperty("children")]
                public TimelineEvent[] Children { get; set; }
                [JsonProperty("data")]
                public object Data { get; set; }
                [JsonProperty("type")]
                public object Type { get; set; }
            }

            public abstract void Start(int maxCallStackDepth);

            public abstract void Stop();

            protected Timeline()
            {
            }
        }      
    }

}
