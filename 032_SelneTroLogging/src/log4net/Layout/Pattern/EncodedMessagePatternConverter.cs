/*
 * Writes an event's rendered message, cut to an optional maximum number of characters and passed
 * through Encoder.Encode.
 */
using System;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class EncodedMessagePatternConverter : PatternLayoutConverter, IOptionHandler
    {
        // Fields
        private int _maxLength = int.MaxValue;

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
            string message = loggingEvent.RenderedMessage;
            // The cut is made before encoding, so the encoded output may exceed the limit.
            if (message.Length > this._maxLength)
            {
                message = message.Substring(0, this._maxLength);
            }
            writer.Write(Encoder.Encode(message));
        }

        public void ActivateOptions()
        {
            // Only a positive integer option sets a limit. Values such as "0", "-5" or "abc" leave
            // it at int.MaxValue.
            if ((!string.IsNullOrEmpty(this.Option) &&
                (int.TryParse(this.Option, out var maxLength)) && (maxLength > 0)))
            {
                this._maxLength = maxLength;
            }
            else
            {
                this._maxLength = int.MaxValue;
            }
        }
    }
}
