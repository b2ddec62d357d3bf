/*
 * View-model surface for a caps lock warning: MVVM Light RelayCommands for focus and caps lock
 * handling, plus bindable visibility and text.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace Garvovex.Burn.Common.Interfaces.UI
{
    public interface ICapsLockWarning
    {
        RelayCommand GotFocusCommand { get; }
        RelayCommand CapsLockCommand { get; }
        Visibility CapsLockWarningVisibility { get; set; }
        string CapsLockWarningText { get; set; }
    }
}
