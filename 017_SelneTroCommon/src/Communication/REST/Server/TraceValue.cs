/*
 * Parses and formats a four-part, colon-separated trace string of proxy, engine, repository and
 * scheduler values.
 */
using System;
using System.Globalization;

namespace SelneTro.Common.Communication.REST.Server
{
    public class TraceValue
    {
        public String Proxy { get; set; }

        public String Engine { get; set; }

        public String Repository { get; set; }

        public String Scheduler { get; set; }

        public TraceValue()
        {
            SetupDefault();
        }

        public TraceValue(String traceValue)
        {

            // Unusable input (null, blank, over 147 characters or not exactly four parts) leaves
            // all four fields empty rather than throwing.
            if (string.IsNullOrWhiteSpace(traceValue) 
                || traceValue.Length > 147)
            {
                SetupDefault();
                return;
            }

            // "p:e:r:s" yields four parts, while "p:e:r" yields three and falls back to the
            // defaults.
            var values = traceValue.Split(':');
            if (values.Length != 4)
            {
                SetupDefault();
                return;
            }

            Proxy = values[0];
            Engine = values[1];
            Repository = values[2];
            Scheduler = values[3];
        }

        private void SetupDefault()
        {
            Proxy = string.Empty;
            Engine = string.Empty;
            Repository = string.Empty;
            Scheduler = string.Empty;
        }

        public override string ToString()
        {
            // Empty defaults format as ":::", which parses back into four empty fields.
            return String.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}", Proxy, Engine, Repository, Scheduler);
        }
    }
}
