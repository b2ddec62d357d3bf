/*
 * Mutable rendering options for an image: size, resolution, zoom, format, compression level and
 * background transparency, plus a free-form string property map.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core
{
    public class ImageSettings
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public ImageSettings()
        {
            // empty constructor available for classes not expecting non-empty constructor
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public int Dpi { get; set; }
        public float Zoom { get; set; }
        public ImageType Type { get; set; }
        public int CompressionLevel { get; set; }

        public bool TransparentBackGround { get; set; }

        /// <summary>
        /// Properties has no setter; callers add entries to the single dictionary each instance
        /// creates.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get { return _properties; }
        }
    }
}
