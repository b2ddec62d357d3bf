using System.Linq;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// This determines which UI element to render in the parameters editing UI for a parameter.
    /// </summary>
    public enum eParameterExUIType
    {
        SingleLineInput,
        DropDown,
        /// <summary>
        /// An input box with a drop down which highlights items as you type, but when you move away from the control, the control still contains what you typed.
        /// </summary>
        DropDownWhichAllowsText,
        /// <summary>
        /// Masks the typed value on screen.
        /// </summary>
        PasswordInput,
        MultiLineTextBox,
        CheckedList,
        FileUpload,
        RadioButton,
        SimpleDropdown = DropDown,
        ListControl = DropDown,
        TextDDItemsSelectable = DropDownWhichAllowsText,
        CheckBox = CheckedList,
        CheckedListControl = CheckedList,
        TextBox = PasswordInput,
        TextArea = MultiLineTextBox,
        FileUploadControl = FileUpload
    }
}
