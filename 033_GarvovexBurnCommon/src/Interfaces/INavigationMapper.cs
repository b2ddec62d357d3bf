/*
 * Turns a NavigationEnum value into the WPF Page to show.
 */
using System.Windows.Controls;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface INavigationMapper
    {
        Page GetPageFromEnum(NavigationEnum navigationEnum);
    }
}
