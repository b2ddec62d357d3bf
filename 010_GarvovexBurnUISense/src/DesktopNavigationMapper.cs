using System.Windows.Controls;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense;
using Garvovex.Burn.UI.Common.Navigation;
using Garvovex.Burn.UI.Common.Views;
using Garvovex.Burn.UI.Sense.Views;

namespace Garvovex.Burn.UI.Sense
{
    /// <summary>
    /// Chooses pages for the desktop install; any step it does not handle itself falls through to
    /// the common NavigationMapper.
    /// </summary>
    public class DesktopNavigationMapper : INavigationMapper
    {
        private readonly INavigationMapper _navigationMapper;
        
        public DesktopNavigationMapper()
        {
            _navigationMapper = new NavigationMapper();
        }
        
        public Page GetPageFromEnum(NavigationEnum navigationEnum)
        {
            switch (navigationEnum)
            {
                case NavigationEnum.Progress:
                    return new SenseProgressView();
                    
                case NavigationEnum.Browse:
                    // This is not applicable for Desktop Install so we always provide the common view
                    return new BrowseView();

                case NavigationEnum.AcceptEUAReference:
                    // This is not applicable for Desktop Install so we always provide the common view
                    return new LicenseAgreementView();

                default:
                    // Success and Summary are not overridden here, so the desktop flow gets the
                    // common pages for them, unlike SenseNavigationMapper.
                    return _navigationMapper.GetPageFromEnum(navigationEnum);
            }
        }
    }
}
