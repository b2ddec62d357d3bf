/*
 * Holds one carousel slide: title, image, description, an optional link with its caption, and an
 * IsCurrent flag, each stored through the base property store so bindings are notified on change.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Garvovex.Burn.Common.Interfaces;


namespace Garvovex.Burn.UI.Common.ViewModels
{
    public class ImageCarouselItemViewModel:BaseViewModel, INotifyPropertyChanged
    {
        public ImageCarouselItemViewModel(IFlowTools flowTools) : base(flowTools)
        {
        }

        public String Title
        {
            get { return Get(() => Title); }
            set { Set(()=>Title, value); }
        }

        public ImageSource Image
        {
            get { return Get(() => Image); }
            set { Set(() => Image, value); }
        }

        public String Description
        {
            get { return Get(()=>Description); }
            set { Set(()=> Description, value); }
        }

        public Uri LinkUri
        {
            get { return Get(() => LinkUri); }
            set { Set(()=> LinkUri, value); }
        }

        public String LinkTitle
        {
            get { return Get(() => LinkTitle); }
            set { Set(()=> LinkTitle, value); }
        }

        /// <summary>
        /// Managed by the owning carousel, which clears it on every item and then sets it only on
        /// the selected one.
        /// </summary>
        public bool IsCurrent
        {
            get { return Get(() => IsCurrent); }
            set { Set(() => IsCurrent, value); }
        }

    }
}
