/*
 * View model for the service authentication page, exported to MEF under the contract
 * ServiceAuthenticationViewModel. InitializeViewModel first runs the base setup. It then fills the
 * page texts from the configuration's resource handler, inserting the suite name into the three
 * descriptions, and copies the configuration's certificate choice. Later changes to
 * UseCertificates are written straight back to that configuration object.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
using System.ComponentModel.Composition;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("ServiceAuthenticationViewModel")]
    public class ServiceAuthenticationViewModel : ButtonViewModel
    {
        public ServiceAuthenticationUIConfiguration Configuration
        {
            // Reads the base _configuration field as the specific type; yields null if it is some
            // other configuration type.
            get { return _configuration as ServiceAuthenticationUIConfiguration; }
        }

        public string TitleText
        {
            get { return Get(() => TitleText); }
            set { Set(() => TitleText, value); }
        }

        public string DescriptionText
        {
            get { return Get(() => DescriptionText); }
            set { Set(() => DescriptionText, value); }
        }

        public string QvAdminsTitleText
        {
            get { return Get(() => QvAdminsTitleText); }
            set { Set(() => QvAdminsTitleText, value); }
        }

        public string QvAdminsDescriptionText
        {
            get { return Get(() => QvAdminsDescriptionText); }
            set { Set(() => QvAdminsDescriptionText, value); }
        }

        public string CertificatesTitleText
        {
            get { return Get(() => CertificatesTitleText); }
            set { Set(() => CertificatesTitleText, value); }
        }

        public string CertificatesDescriptionText
        {
            get { return Get(() => CertificatesDescriptionText); }
            set { Set(() => CertificatesDescriptionText, value); }
        }

        public bool UseCertificates
        {
            get { return Get(() => UseCertificates); }
            set
            {
                Set(() => UseCertificates, value);
                // Writes through to the configuration, so anything reading that configuration sees
                // the user's choice without a separate sync step.
                Configuration.UseCertificates = UseCertificates;
            }
        }

        /// <summary>
        /// MEF calls this constructor and supplies both parameters from its container.
        /// </summary>
        [ImportingConstructor]
        public ServiceAuthenticationViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // Runs before the lookups below, which reach the configuration through the
            // Configuration property.
            base.InitializeViewModel(configuration);

            var resources = ((BaseViewConfiguration)Configuration).ResourceHandler;

            TitleText = resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_TITLE");
            // Each description resource is a format string whose {0} receives the SUITE_NAME
            // resource. For example, "Install {0} services" with suite name S becomes "Install S
            // services".
            DescriptionText = string.Format(resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_DESCRIPTION"),
                resources.GetStringResource("SUITE_NAME"));
            QvAdminsTitleText = resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_QV_ADMINS_TITLE");
            QvAdminsDescriptionText = string.Format(resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_QV_ADMINS_DESCRIPTION"),
                resources.GetStringResource("SUITE_NAME"));
            CertificatesTitleText = resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_CERTIFICATES_TITLE");
            CertificatesDescriptionText = string.Format(resources.GetStringResource("SERVICE_AUTHENTICATION_VIEW_CERTIFICATES_DESCRIPTION"),
                resources.GetStringResource("SUITE_NAME"));
            // Copies the stored choice into the bindable property; its setter writes the same
            // value back to Configuration.
            UseCertificates = Configuration.UseCertificates;
        }
    }
}
