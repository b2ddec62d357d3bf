using System;
using System.IO;
using System.Reflection;
using log4net.Util;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class VersionPatternConverter : PatternConverter
    {
        #region PatternConverter override

        protected override void Convert(TextWriter writer, object state)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // GetEntryAssembly returns null when called from unmanaged hosts, in which case
            // nothing is written.
            var assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                return;
            }
            // The Version is written through its ToString, which gives its numeric parts separated
            // by dots.
            writer.Write(assembly.GetName().Version);
        }
        #endregion
    }
}
