using System.ComponentModel;

namespace Garvovex.Connectors.SDK.Common.Windows.Models
{
    /// <summary>One property as a dialog edits it.</summary>
    public class PropertyModel : INotifyPropertyChanged
    {
        private string value;

        public string Name { get; set; }
        public string Label { get; set; }
        public string InputType { get; set; }

        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // Raised on every set, even when the value is the same.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
