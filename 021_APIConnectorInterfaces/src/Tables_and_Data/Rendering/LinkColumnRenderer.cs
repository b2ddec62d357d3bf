using System;

namespace APIConnectorInterfaces.Tables_and_Data.Rendering {
    public class LinkColumnRenderer : IDataColumnRenderer {

        public static readonly LinkColumnRenderer Global = new LinkColumnRenderer();

        // Link columns should always be http/https links.
        public bool MayCreateSensitiveContent => false;

        private LinkColumnRenderer() {
        }


        public string CreateHtml(object cellValue) {
            var value = cellValue == null ? "" : cellValue.ToString();
            if (string.IsNullOrEmpty(value)) {
                return "";
            }

            var lowerCase = value.ToLowerInvariant();
            // Encoding happens before the branch, so both the href and the visible link text use
            // the escaped form.
            var encoded = Helpers.Web.HtmlEncode(value);
            if (lowerCase.StartsWith("http://") || lowerCase.StartsWith("https://")) {
                return "<a " +
                    "rel='noopener noreferrer' " +
                    $"href='{encoded}' target='_blank'>{encoded}</a>";
            }
            return encoded;
        }
    }
}
