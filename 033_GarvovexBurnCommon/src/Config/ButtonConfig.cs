/*
 * Visibility settings for the five navigation buttons of a setup view, plus optional text for the
 * Apply button.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    public class ButtonConfig
    {
        /// <summary>
        /// Every button starts hidden, so a view must set each button it wants shown to Visible.
        /// </summary>
        public ButtonConfig()
        {
            Next = VisibilityEnum.Hidden;
            Back = VisibilityEnum.Hidden;
            Cancel = VisibilityEnum.Hidden;
            Finish = VisibilityEnum.Hidden;
            Apply = VisibilityEnum.Hidden;
        }

        public VisibilityEnum Next { get; set; }
        public VisibilityEnum Back { get; set; }
        public VisibilityEnum Cancel { get; set; }
        public VisibilityEnum Finish { get; set; }
        public VisibilityEnum Apply { get; set; }

        /// <summary>
        /// Override the default text for the Apply button.
        /// </summary>
        public string ApplyText { get; set; }
    }
}
