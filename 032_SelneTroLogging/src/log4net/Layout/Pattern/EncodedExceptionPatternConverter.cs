/*
 * Writes one chosen part of an event's exception, cut to a maximum length and passed through
 * Encoder.Encode. ActivateOptions reads the part and the length from the option string. Convert
 * then takes the chosen part from the exception object, or the framework's whole exception string
 * for the default part.
 */
using System;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Util;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class EncodedExceptionPatternConverter : PatternLayoutConverter, IOptionHandler
    {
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

            string entry = null;
            // The Default part, or an event with no exception, falls back to the framework's own
            // exception string, which is null when the event carries no exception.
            if (((loggingEvent.ExceptionObject != null) && (this._exceptionPart != ExceptionPart.Default)))
            {
                // Each case stores a string that is then cut and encoded. A part that is null on
                // the exception writes nothing.
                switch (this._exceptionPart)
                {
                    case ExceptionPart.Message:
                        {
                            entry = loggingEvent.ExceptionObject.Message;
                            break;
                        }
                    case ExceptionPart.InnermostMessage:
                        {
                            entry = loggingEvent.ExceptionObject.GetCompleteMessage();
                            break;
                        }
                    case ExceptionPart.Source:
                        {
                            entry = loggingEvent.ExceptionObject.Source;
                            break;
                        }
                    case ExceptionPart.StackTrace:
                        {
                            entry = loggingEvent.ExceptionObject.StackTrace;
                            break;
                        }
                    case ExceptionPart.InnermostStackTrace:
                        {
                            entry = loggingEvent.ExceptionObject.GetCompleteStackTrace();
                            break;
                        }
                    case ExceptionPart.TargetSite:
                        {
                            // TargetSite is written as an object through log4net's renderer and
                            // returns early, so it is neither cut nor encoded.
                            PatternConverter.WriteObject(writer, loggingEvent.Repository, loggingEvent.ExceptionObject.TargetSite);
                            return;
                        }
                    case ExceptionPart.HelpLink:
                        {
                            entry = loggingEvent.ExceptionObject.HelpLink;
                            break;
                        }
                }
            }
            else
            {
                entry = loggingEvent.GetExceptionString();
            }

            if (entry == null)
            {
                return;
            }

            // The cut counts characters before encoding, so the encoded output can be longer than
            // the limit.
            if (entry.Length > this._maxLength)
            {
                entry = entry.Substring(0, this._maxLength);
            }

            writer.Write(Encoder.Encode(entry));
        }

        public void ActivateOptions()
        {
            bool setMaxLength = false;
            bool exceptionPartSet = false;

            if (!string.IsNullOrEmpty(this.Option))
            {
                // Parts are colon-separated and may come in any order. For example, "Message:200"
                // writes the exception message cut to 200 characters. A later part overrides an
                // earlier one of the same kind.
                string[] values = this.Option.Split(':');
                foreach (string value in values)
                {
                    int length;
                    // Zero or a negative number is not taken as a length. It falls through to
                    // Enum.TryParse, which matches names case-insensitively and also accepts
                    // numeric strings. Anything else is ignored.
                    if (int.TryParse(value, out length) && (length > 0))
                    {
                        this._maxLength = length;
                        setMaxLength = true;
                    }
                    else
                    {
                        ExceptionPart exceptionPart;
                        if (Enum.TryParse(value, true, out exceptionPart))
                        {
                            this._exceptionPart = exceptionPart;
                            exceptionPartSet = true;
                        }
                    }
                }
            }

            // Without a valid length the limit is int.MaxValue, so nothing is cut.
            if (!setMaxLength)
            {
                this._maxLength = int.MaxValue;
            }

            if (!exceptionPartSet)
            {
                this._exceptionPart = ExceptionPart.Default;
            }
        }

        // Fields
        private ExceptionPart _exceptionPart;
        private int _maxLength;
    }
}
