/*
 * Code-behind for the service user page. Assigning the view model binds it and subscribes to
 * PropertyChanged, which runs a storyboard from the page resources while ValidatingVisibility is
 * Visible and stops it otherwise. The user name box treats DefaultUserName as a placeholder: focus
 * clears it, and leaving the box empty restores it. Dispose stops the animation, unsubscribes and
 * clears the view model.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.ViewModels;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for ServiceUserView.xaml
    /// </summary>
    public partial class ServiceUserView : Page, IDisposable
    {
        /// <summary>
        /// Non-null only while the validation animation runs, so the hidden case and Dispose know
        /// whether there is anything to stop.
        /// </summary>
        private Storyboard _animatePictureStoryboard = null;
        [Import("ServiceUserViewModel")]
        public ServiceUserViewModel ViewModel
        {
            get 
            { 
                return DataContext as ServiceUserViewModel; 
            }
            set
            {
                DataContext = value;
                // Assigning null, as Dispose does, only clears DataContext and subscribes nothing.
                if (DataContext != null)
                {
                    ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                }
            }
        }


        public ServiceUserView()
        {
            InitializeComponent();

            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                // Change events may arrive on another thread, so the handler re-enters itself
                // synchronously on the UI thread, where the storyboard and resources are owned.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() => ViewModel_PropertyChanged(sender, e)));
                return;
            }

            if (e.PropertyName == "ValidatingVisibility")
            {
                if (ViewModel.ValidatingVisibility == Visibility.Visible)
                {
                    // Looked up each time validation becomes visible, because the field is cleared
                    // when validation ends.
                    _animatePictureStoryboard = topGrid.FindResource("AnimatePictureStory") as Storyboard;
                    if (_animatePictureStoryboard != null)
                    {
                        _animatePictureStoryboard.Begin();
                    }
                }
                else
                {
                    if (_animatePictureStoryboard != null)
                    {
                        _animatePictureStoryboard.Stop();
                        _animatePictureStoryboard = null;
                    }
                }
            }
        }

        private void OnGotFocusHandler(object sender, RoutedEventArgs eventArgs)
        {
            // Only the untouched default is cleared; a name the user typed stays as it is.
            if (ViewModel.UserNameTextBoxText == ViewModel.DefaultUserName)
            {
                ViewModel.UserNameTextBoxText = string.Empty;
            }
        }

        public void Dispose()
        {
            // Marshalled to the UI thread for the same reason as the property handler.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(Dispose));
                return;
            }

            if (_animatePictureStoryboard != null)
            {
                _animatePictureStoryboard.Stop();
                _animatePictureStoryboard = null;
            }
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel = null;
        }

        private void UserTextBox_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Covers both null and an empty string, so a user who clears the box and tabs away
            // sees DefaultUserName again.
            if (string.IsNullOrEmpty(ViewModel.UserNameTextBoxText))
            {
                ViewModel.UserNameTextBoxText = ViewModel.DefaultUserName;
            }
        }

    }
}
