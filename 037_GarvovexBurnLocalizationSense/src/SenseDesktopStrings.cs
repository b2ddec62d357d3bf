namespace Garvovex.Burn.Localization.Sense {
    /// <summary>
    ///   The desktop installer's strings (SenseDesktopStrings.resx): the keys its code looks up
    ///   that neither CommonStrings nor SenseStrings holds. The installer reads them by name
    ///   through ResourceManager.
    /// </summary>
    public class SenseDesktopStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal SenseDesktopStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Garvovex.Burn.Localization.Sense.SenseDesktopStrings", typeof(SenseDesktopStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
    }
}
