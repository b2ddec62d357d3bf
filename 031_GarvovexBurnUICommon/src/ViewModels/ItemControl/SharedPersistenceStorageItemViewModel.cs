/*
 * Turns one validation message into bindable state for an item in a list. The constructor reads
 * the message type to show exactly one of three icons: info, warning or error. Any other type
 * shows none. An optional link entity supplies the text around a clickable link and its address;
 * without one, the link area is collapsed and those strings stay null. Clicking the link passes
 * its address to the flow tools' dependency manager to open a web browser.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace Garvovex.Burn.UI.Common.ViewModels.ItemControl
{
    public class SharedPersistenceStorageItemViewModel : BaseViewModel
    {
        public Visibility InformationIconVisibility
        {
            get { return Get(() => this.InformationIconVisibility); }
            set { Set(() => this.InformationIconVisibility, value); }
        }

        public Visibility ErrorIconVisibility
        {
            get { return Get(() => this.ErrorIconVisibility); }
            set { Set(() => this.ErrorIconVisibility, value); }
        }

        public Visibility WarningIconVisibility
        {
            get { return Get(() => this.WarningIconVisibility); }
            set { Set(() => this.WarningIconVisibility, value); }
        }

        public string Message
        {
            get { return Get(() => this.Message); }
            set { Set(() => this.Message, value); }
        }

        public Visibility LinkInformationVisibility
        {
            get { return Get(() => this.LinkInformationVisibility); }
            set { Set(() => this.LinkInformationVisibility, value); }
        }

        public string PreLinkText
        {
            get { return Get(() => this.PreLinkText); }
            set { Set(() => this.PreLinkText, value); }
        }

        public string LinkText
        {
            get { return Get(() => this.LinkText); }
            set { Set(() => this.LinkText, value); }
        }

        public string LinkUrl
        {
            get { return Get(() => this.LinkUrl); }
            set { Set(() => this.LinkUrl, value); }
        }

        public RelayCommand LinkClick { get; set; }

        /// <summary>
        /// The message entity must not be null, though its link entity may be; each link field then
        /// reads as null through the null-conditional access.
        /// </summary>
        public SharedPersistenceStorageItemViewModel(IFlowTools flowTools, ValidationMessageEntity validationMessageEntity) : base(flowTools)
        {
            this.Message = validationMessageEntity.Message;
            this.InformationIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Info ? Visibility.Visible : Visibility.Collapsed;
            this.WarningIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Warning ? Visibility.Visible : Visibility.Collapsed;
            this.ErrorIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            this.LinkInformationVisibility = validationMessageEntity.LinkEntity != null ? Visibility.Visible : Visibility.Collapsed;
            this.PreLinkText = validationMessageEntity.LinkEntity?.PreLinkText;
            this.LinkText = validationMessageEntity.LinkEntity?.LinkText;
            this.LinkUrl = validationMessageEntity.LinkEntity?.LinkUrl;
            // The command can always run; clicks only happen when the link area is visible, which
            // requires a link entity.
            LinkClick = new RelayCommand(LinkClickAction, () => true);
        }

        /// <summary>
        /// Opens the stored address in a browser; LinkUrl is null when the message came without a
        /// link.
        /// </summary>
        public void LinkClickAction()
        {
            this.FlowTools.SystemDependencyManager.LaunchWebBrowser(this.LinkUrl);
        }
    }
}
