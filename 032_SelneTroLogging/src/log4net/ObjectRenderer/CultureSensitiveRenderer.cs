/*
 * Renders logged objects as text using one format provider fixed at construction, so numbers and
 * dates follow that culture's conventions instead of the thread's current culture.
 */
using System;
using System.IO;
using log4net.ObjectRenderer;
using log4net.Util;

namespace SelneTro.Logging.log4net.ObjectRenderer
{
    /// <summary>Type handler which does ToString() using a given culture format provider.</summary>
    public class CultureSensitiveRenderer : IObjectRenderer
    {
        #region Fields

        private readonly IFormatProvider _formatProvider;

        #endregion

        #region Constructor

        public CultureSensitiveRenderer(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                throw new ArgumentNullException("formatProvider");
            }

            _formatProvider = formatProvider;
        }

        #endregion

        #region Implementation of IObjectRenderer

        public void RenderObject(RendererMap rendererMap, object obj, TextWriter writer)
        {
            if (rendererMap == null)
            {
                throw new ArgumentNullException("rendererMap");
            }

            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (obj == null)
            {
                // A null object is written as log4net's configured null text rather than as an
                // empty string.
                writer.Write(SystemInfo.NullText);
                return;
            }

            // Convert.ToString applies the provider to IConvertible or IFormattable values, so
            // with a German culture the double 1.5 becomes "1,5"; other types fall back to their
            // own ToString.
            var valueString = Convert.ToString(obj, _formatProvider);
            writer.Write(valueString);
        }

        #endregion
    }
}
