/*
 * Maps a navigation value to the WPF page to show, creating a new page on every call. Progress,
 * Success and Summary get this project's own views. Every other value goes to a NavigationMapper
 * created in the constructor, so the common mapping decides those pages.
 */
using System.Windows.Controls;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Navigation;
using Garvovex.Burn.UI.Sense.Views;

namespace Garvovex.Burn.UI.Sense
{
    public class SenseNavigationMapper : INavigationMapper
    {
        private readonly INavigationMapper _navigationMapper;

        public SenseNavigationMapper()
        {
            _navigationMapper = new NavigationMapper();
        }

        public Page GetPageFromEnum(NavigationEnum navigationEnum)
        {
            switch (navigationEnum)
            {
                case NavigationEnum.Progress:
                    return new SenseProgressView();
                case NavigationEnum.Success:
                    return new SenseSuccessView();
                case NavigationEnum.Summary:
                    return new SummaryView();
                default:
                    // Any value not listed above goes to the wrapped common mapper, so adding a
                    // case here overrides the common page for that value.
                    return _navigationMapper.GetPageFromEnum(navigationEnum);
            }
        }
    }
}
