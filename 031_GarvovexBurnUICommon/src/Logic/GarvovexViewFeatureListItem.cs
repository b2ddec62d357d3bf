/*
 * ListViewItem that adds one string dependency property, FeatureDescriptionList, which defaults to
 * null, for bindings and templates to read; it adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Common.Logic
{
    public class GarvovexViewFeatureListItem : ListViewItem
    {
        #region Static Fields

        /// <summary>
        /// Plain metadata with no callback, so setting the value only stores it.
        /// </summary>
        public static readonly DependencyProperty FeatureDescriptionListProperty = DependencyProperty.Register(
             "FeatureDescriptionList",
             typeof(string),
             typeof(GarvovexViewFeatureListItem),
             new PropertyMetadata(null));

        #endregion

        #region Public Properties

        public string FeatureDescriptionList
        {
            get
            {
                return (string)this.GetValue(FeatureDescriptionListProperty);
            }

            set
            {
                this.SetValue(FeatureDescriptionListProperty, value);
            }
        }

        #endregion
    }
}
