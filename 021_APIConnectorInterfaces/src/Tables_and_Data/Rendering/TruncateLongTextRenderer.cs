using System;

namespace APIConnectorInterfaces.Tables_and_Data.Rendering {
    public class TruncateLongTextRenderer : IDataColumnRenderer {

        public static readonly TruncateLongTextRenderer Global_Max100 = new TruncateLongTextRenderer(100);

        public static readonly TruncateLongTextRenderer Global_Max200 = new TruncateLongTextRenderer(200);

        private static readonly string TRUNCATED_HINT = "...[truncated in preview only]";
        private static readonly int TRUNCATED_HINT_LENGTH = TRUNCATED_HINT.Length;

        public bool MayCreateSensitiveContent => false;

        public readonly int MaxChars = 100;

        /// <summary>
        /// MaxChars must be at least 3 for any text that gets truncated, or Substring throws.
        /// </summary>
        public TruncateLongTextRenderer(int maxChars) {
            MaxChars = maxChars;
        }


        public string CreateHtml(object cellValue) {
            var s = cellValue == null ? "" : cellValue.ToString();

            // When we truncate, we will always add TRUNCATED_HINT
            // Hence it only makes sense to start truncating when we 
            // have more chars than MaxChars + TRUNCATED_HINT.Length.
            if (s.Length <= MaxChars + TRUNCATED_HINT_LENGTH) {
                // The hint is 30 characters, so with MaxChars 100 any text up to 130 characters is
                // returned whole.
                return Helpers.Web.HtmlEncode(s);
            }

            // Example with MaxChars 100: a 200-character text keeps its first 97 characters before
            // the suffix.
            var newS = Helpers.Web.HtmlEncode(s.Substring(
                startIndex: 0,
                // Adjust MaxChars by -3 such that we can add three dots.
                length: MaxChars - 3));

            // The full text goes into the title tooltip with single quotes removed so it cannot
            // end the attribute early.
            return "<span title='" + s.Replace("'", "") + "'>" + newS + "...[truncated (preview UI only)]</span>";
        }
    }
}
