/*
 * Maps each navigation enum value to a new instance of the matching page view. Every call
 * constructs a fresh page, so no page object is shared between navigations. Values without a case
 * throw ArgumentOutOfRangeException naming the argument.
 */
using System;
using System.Windows.Controls;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Views;

namespace Garvovex.Burn.UI.Common.Navigation
{
    public class NavigationMapper : INavigationMapper
    {
        #region Public Methods and Operators

        public Page GetPageFromEnum(NavigationEnum navigationEnum)
        {
            switch (navigationEnum)
            {
                case NavigationEnum.Welcome:
                    return new WelcomeView();
                case NavigationEnum.License:
                    return new LicenseAgreementView();
                case NavigationEnum.Install:
                    return new InstallProgressView();
                case NavigationEnum.Information:
                    return new GeneralInformationView();
                case NavigationEnum.Failure:
                    return new InstallFailureView();
                case NavigationEnum.Browse:
                    return new BrowseView();
                case NavigationEnum.MaintenanceType:
                    return new MaintenanceTypeView();
                case NavigationEnum.ReadyToBeInstalled:
                    return new ReadyToBeInstalledView();
                case NavigationEnum.Success:
                    return new SuccessView();
                case NavigationEnum.ReadyToUninstall:
                    return new ReadyToUninstallView();
                case NavigationEnum.ReadyToRemovePatch:
                    return new ReadyToRemovePatchView();
                case NavigationEnum.WebSite:
                    return new WebsiteView();
                case NavigationEnum.Prerequisite:
                    return new PrerequisiteView();
                // A new NavigationEnum value needs its own case above; otherwise navigating to it
                // ends here with the exception.
                default:
                    throw new ArgumentOutOfRangeException("navigationEnum");
            }
        }

        #endregion
    }
}
