using System;
using System.Runtime.Serialization;

namespace Garvovex.Printing.Sense.Mashup
{
    /// <summary>
    /// An error the mashup page reported through its callback object; ReloadBrowserTab tells whether the
    /// tab must be reloaded before the next render.
    /// </summary>
    [Serializable]
    public class JavaScriptException : Exception
    {
        public JavaScriptException(string message, Exception innerException, bool reloadBrowserTab) : base(message, innerException)
        {
            ReloadBrowserTab = reloadBrowserTab;
        }

        protected JavaScriptException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ReloadBrowserTab = info.GetBoolean(nameof(ReloadBrowserTab));
        }

        public bool ReloadBrowserTab { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(ReloadBrowserTab), ReloadBrowserTab);
        }
    }
}
