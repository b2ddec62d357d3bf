/*
 * Backs a standalone message window that is built directly from MessageWindowArgs and a close
 * callback, not through MEF. The constructor copies the header, link and image from the arguments
 * and loads the logo text. Init then creates its own file system and system dependency managers
 * and wires the commands. The link is visible only when a link path was supplied, and clicking it
 * opens the folder through shell execute. ExitCommand simply calls the supplied close callback.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Interfaces;
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    public class MessageViewModel : ButtonViewModel
    {
        private readonly Action _closeWindow;
        private readonly string _linkPath;
        public RelayCommand ExitCommand { get; private set; }
  
        public string Header
        {
            get { return Get(() => Header); }
            set { Set(() => Header, value); }
        }

        /// <summary>
        /// The base receives null for the message helper, so this view model has no helper to
        /// broadcast button changes through.
        /// </summary>
        public MessageViewModel(MessageWindowArgs messageWindowArgs, Action closeWindow)
            : base(messageWindowArgs.FlowTools, null)
        {
            Header = messageWindowArgs.Header;

            _linkPath = messageWindowArgs.LinkPath;
            _closeWindow = closeWindow;
            LinkText = messageWindowArgs.LinkText;
            ProductImage = messageWindowArgs.ProductImage;
            SelneTroLogoText = ResourceHandler.GetStringResource("SELNETRO_DESKTOP_LOGO_TEXT");
            // Init runs after the fields are set because the commands it builds use _linkPath and
            // _closeWindow.
            Init();
        }

        public IFileSystemManager FileSystemManager
        {
            get { return Get(() => FileSystemManager); }
            set { Set(() => FileSystemManager, value); }
        }
        
        public ISystemDependencyManager SystemDependencyManager
        {
            get { return Get(() => SystemDependencyManager); }
            set { Set(() => SystemDependencyManager, value); }
        }

        public Visibility LinkVisibility
        {
            // Only a null link path hides the link; an empty string still leaves it visible. No
            // change notification is raised because _linkPath cannot change after construction.
            get { return _linkPath == null ? Visibility.Collapsed : Visibility.Visible; }
        }

        public RelayCommand LinkClick { get; set; }
        public RelayCommand LinkHover { get; set; }
        public RelayCommand LinkNormal { get; set; }

        private void LinkSetHandCursor()
        {
            Mouse.OverrideCursor = Cursors.Hand;
        }

        private void LinkSetNormalCursor()
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        public ImageSource ProductImage
        {
            get { return Get(() => ProductImage); }
            set { Set(() => ProductImage, value); }
        }

        public string SelneTroLogoText
        {
            get { return Get(() => SelneTroLogoText); }
            set { Set(() => SelneTroLogoText, value); }
        }

        public string LinkText
        {
            get { return Get(() => LinkText); }
            set { Set(() => LinkText, value); }
        }

        public void LinkAction()
        {
            // Relies on Init having created both managers; the folder GetFolder returns for the
            // link path is opened by shell execute.
            var path = FileSystemManager.GetFolder(_linkPath);
            SystemDependencyManager.StartShellExecuteProcess(path, ProcessWindowStyle.Normal, true);
        }

        protected override void OnButtonConfigArrived(Garvovex.Burn.Common.Config.ButtonConfig buttonConfig)
        {
            // The workflow "windows" will not behave as the other views when asked to
            // display buttons according to a configuration. Instead we chose to leave
            // the buttons hidden as we don't need them anyways.
        }

        private void Init()
        {
            // The managers are created directly here rather than taken from FlowTools, and they
            // are exposed through properties.
            FileSystemManager = new Garvovex.Burn.Common.Managers.FileSystemManager();
            SystemDependencyManager = new Garvovex.Burn.Common.Managers.SystemDependencyManager();

            LinkClick = new RelayCommand(LinkAction, () => true);
            LinkHover = new RelayCommand(LinkSetHandCursor, () => true);
            LinkNormal = new RelayCommand(LinkSetNormalCursor, () => true);
            // The close callback is invoked without a null check, so callers must pass a non-null
            // action.
            ExitCommand = new RelayCommand(() => _closeWindow.Invoke(), () => true);
        }
    }
}
