/*
 * Turns one validation message into display state for a single list item: one of three icon
 * visibilities follows the message type, and an optional link section is shown only when the
 * message carries a link. The constructor copies every value once, so the item does not follow
 * later changes to the source message. Clicking the link opens a web browser at LinkUrl through
 * the shared flow tools.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels.ItemControl
{
    public class InvalidCertificateItemViewModel : BaseViewModel
    {
        public Visibility InformationIconVisibility
        {
            get { return Get(() => InformationIconVisibility); }
            set { Set(() => InformationIconVisibility, value); }
        }

        public Visibility ErrorIconVisibility
        {
            get { return Get(() => ErrorIconVisibility); }
            set { Set(() => ErrorIconVisibility, value); }
        }

        public Visibility WarningIconVisibility
        {
            get { return Get(() => WarningIconVisibility); }
            set { Set(() => WarningIconVisibility, value); }
        }

        public string Message
        {
            get { return Get(() => Message); }
            set { Set(() => Message, value); }
        }

        public Visibility LinkInformationVisibility
        {
            get { return Get(() => LinkInformationVisibility); }
            set { Set(() => LinkInformationVisibility, value); }
        }

        public string PreLinkText
        {
            get { return Get(() => PreLinkText); }
            set { Set(() => PreLinkText, value); }
        }

        public string LinkText
        {
            get { return Get(() => LinkText); }
            set { Set(() => LinkText, value); }
        }

        public string LinkUrl
        {
            get { return Get(() => LinkUrl); }
            set { Set(() => LinkUrl, value); }
        }

        public RelayCommand LinkClick { get; set; }

        public InvalidCertificateItemViewModel(IFlowTools flowTools, ValidationMessageEntity validationMessageEntity)
            : base(flowTools)
        {
            Message = validationMessageEntity.Message;
            // Each flag compares against a single message type, so at most one icon is visible.
            // For example, Warning gives only WarningIconVisibility as Visible, and a type other
            // than these three leaves all of them collapsed.
            InformationIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Information ? Visibility.Visible : Visibility.Collapsed;
            WarningIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Warning ? Visibility.Visible : Visibility.Collapsed;
            ErrorIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            LinkInformationVisibility = (validationMessageEntity.LinkEntity != null) ? Visibility.Visible : Visibility.Collapsed;

            // With no LinkEntity, the null-conditional operator leaves all three link strings
            // null, while the line above collapses the link section.
            PreLinkText = validationMessageEntity.LinkEntity?.PreLinkText;
            LinkText = validationMessageEntity.LinkEntity?.LinkText;
            LinkUrl = validationMessageEntity.LinkEntity?.LinkUrl;

            // The can-execute check always returns true, so the command stays enabled even when
            // there is no link and LinkUrl is null.
            LinkClick = new RelayCommand(LinkClickAction, () => true);
        }

        public void LinkClickAction()
        {
            // LinkUrl is read at click time, so a later change to the property changes where the
            // browser goes.
            FlowTools.SystemDependencyManager.LaunchWebBrowser(LinkUrl);
        }
    }
}
