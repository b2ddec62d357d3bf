/*
 * Writes the event's message id. When none is found, it creates a new GUID string and stores it on
 * the event, so every later rendering of the same event prints the same id.
 */
using System;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class GuidPatternConverter : PatternLayoutConverter
    {
        // Fields
        private static readonly string _key = QSLog.MESSAGE_ID;

        // Methods
        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (loggingEvent == null)
            {
                throw new ArgumentNullException("loggingEvent");
            }
            object result = loggingEvent.LookupProperty(_key);
            if (result == null)
            {
                // Locking the event and checking its own properties again keeps two threads
                // rendering it at once from storing different ids.
                lock (loggingEvent)
                {
                    result = loggingEvent.Properties[_key];
                    if (result == null)
                    {
                        result = Guid.NewGuid().ToString();
                        loggingEvent.Properties[_key] = result;
                    }
                }
            }

            writer.Write(result);
        }
    }
}
