using System;

namespace APIConnectorInterfaces.Tables_and_Data.Rendering {
    public class ImageColumnRenderer : IDataColumnRenderer {

        /// <summary>
        /// The constructor is private, so these two shared instances (100 and 50 pixels wide) are
        /// the only widths available.
        /// </summary>
        public static readonly ImageColumnRenderer Global = new ImageColumnRenderer(width: 100);
        public static readonly ImageColumnRenderer Global_50 = new ImageColumnRenderer(width: 50);

        // Image columns could display anything, e.g. someone might enter
        // a script here.
        public bool MayCreateSensitiveContent => true;

        private readonly int Width;

        private ImageColumnRenderer(int width) {
            Width = width;
        }


        public string CreateHtml(object cellValue) {
            var value = cellValue == null ? "": cellValue.ToString();
            if (string.IsNullOrEmpty(value)) {
                return "";
            }

            // Only the prefix test uses the lower-cased copy; the href and src keep the value's
            // original casing.
            var lowerCase = value.ToLowerInvariant();
            if (lowerCase.StartsWith("http://") || lowerCase.StartsWith("https://")) {
                return "<a " +
                    "rel='noopener noreferrer' " +
                    $"href='{value}' target='_blank'><img style='width:{Width}px' src='{value}' /></a>";
            }
            return value;
        }        
    }
}
