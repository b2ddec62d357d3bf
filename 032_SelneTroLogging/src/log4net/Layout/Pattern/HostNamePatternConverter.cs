/*
 * Writes the machine's host name as log4net reports it; the state argument is ignored.
 */
using System;
using System.IO;
using log4net.Layout.Pattern;
using log4net.Util;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class HostNamePatternConverter : PatternConverter
    {
        protected override void Convert(TextWriter writer, object state)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.Write(SystemInfo.HostName);
        }
    }
}
