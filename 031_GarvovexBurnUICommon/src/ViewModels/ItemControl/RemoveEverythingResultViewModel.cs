/*
 * A result row view model that holds a message and two icon visibilities exactly as the caller
 * supplies them, stored through the base class Get/Set accessors.
 */
using Garvovex.Burn.Common.Interfaces;
using System.Windows;

namespace Garvovex.Burn.UI.Common.ViewModels.ItemControl
{
    public class RemoveEverythingResultViewModel : BaseViewModel
    {
        #region Properties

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

        public string Message
        {
            get { return Get(() => Message); }
            set { Set(() => Message, value); }
        }

        #endregion

        /// <summary>
        /// No mapping or checks are applied, so the caller decides which icon shows. Both icons can
        /// end up Visible or both Collapsed.
        /// </summary>
        public RemoveEverythingResultViewModel(IFlowTools flowTools, Visibility informationIconVisibility,
            Visibility errorIconVisibility, string message) : base(flowTools)
        {
            Message = message;
            InformationIconVisibility = informationIconVisibility;
            ErrorIconVisibility = errorIconVisibility;
        }
    }
}
