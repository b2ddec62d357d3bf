/*
 * Translates the project's visibility enum into WPF Visibility. AlwaysVisible and Visible both map
 * to Visible, and any value without a case throws ArgumentOutOfRangeException naming the argument.
 */
using Garvovex.Burn.Common.Enums;
using System;
using System.Windows;

namespace Garvovex.Burn.UI.Common.Logic
{
    public static class VisibilityMapper
    {
        #region Public Methods and Operators

        public static Visibility GetVisibilityFromEnum(VisibilityEnum visibilityEnum)
        {
            switch (visibilityEnum)
            {
                case VisibilityEnum.Visible:
                    return Visibility.Visible;
                case VisibilityEnum.Hidden:
                    return Visibility.Hidden;
                case VisibilityEnum.Collapsed:
                    return Visibility.Collapsed;
                case VisibilityEnum.AlwaysVisible:
                    return Visibility.Visible;
                default:
                    throw new ArgumentOutOfRangeException("visibilityEnum");
            }
        }

        #endregion
    }
}
