/*
 * A view model for a single validation message row. It copies the message text and turns the
 * message type into the visibility of three icons.
 */
using System.Windows;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels.ItemControl
{
    /// <summary>
    /// All four properties are stored through the base class Get/Set accessors, keyed by the
    /// property expression.
    /// </summary>
    public class PrerequisiteItemViewModel : BaseViewModel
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

        #endregion

        /// <summary>
        /// The validation message entity must not be null, because its fields are read directly.
        /// </summary>
        public PrerequisiteItemViewModel(IFlowTools flowTools, ValidationMessageEntity validationMessageEntity) : base(flowTools)
        {
            Message = validationMessageEntity.Message;
            // Each comparison is independent, so at most one icon is Visible. For example, a
            // Warning message shows only the warning icon, while any type other than the three
            // listed leaves all icons Collapsed.
            InformationIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Information ? Visibility.Visible : Visibility.Collapsed;
            WarningIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Warning ? Visibility.Visible : Visibility.Collapsed;
            ErrorIconVisibility = validationMessageEntity.MessageType == MessageTypeEnum.Error ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
