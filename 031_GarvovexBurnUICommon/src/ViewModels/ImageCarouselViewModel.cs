/*
 * Cycles through a collection of slide view models, either on a timer or through next, previous
 * and direct-select commands. The selected slide is held in CurrentItem, whose setter keeps the
 * IsCurrent flags of the slides in step. Replacing the collection or changing its contents resets
 * the selection to the first slide, or to none when it is empty. Start and Stop control automatic
 * advance at the Interval period, and OpenLinkCommand opens the current slide's web link.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    /// <summary>
    /// MEF exports this under the contract name "ImageCarouselViewModel"; the importing constructor
    /// receives its services from the container.
    /// </summary>
    [Export("ImageCarouselViewModel")]
    public class ImageCarouselViewModel : ButtonViewModel
    {

        private readonly DispatcherTimer _timer;

        #region Commands

        public RelayCommand NextItemCommand { get; set; }

        public RelayCommand PreviousItemCommand { get; set; }

        public RelayCommand<ImageCarouselItemViewModel> SwitchImageCommand { get; set; }

        public RelayCommand OpenLinkCommand { get; set; }

        #endregion

        #region Constructor

        [ImportingConstructor]
        public ImageCarouselViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            // DispatcherTimer raises Tick on the dispatcher thread it was created on, so NextImage
            // can update bound properties directly.
            _timer = new DispatcherTimer();
            _timer.Tick += TimerTickEventHandler;
            // Assigning the collection subscribes to its changes and already runs Initialize,
            // which the constructor repeats below.
            ImageItems = new ObservableCollection<ImageCarouselItemViewModel>();

            NextItemCommand = new RelayCommand(NextImage);
            PreviousItemCommand = new RelayCommand(PreviousImage);
            SwitchImageCommand = new RelayCommand<ImageCarouselItemViewModel>(SwitchImage);
            OpenLinkCommand = new RelayCommand(OpenLink);

            Initialize();
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        #endregion

        #region Methods

        private void TimerTickEventHandler(object sender, EventArgs e)
        {
            NextImage();
        }

        private void OpenLink()
        {
            // Only http and https links are opened in the default browser; an item without a
            // LinkUri opens nothing.
            if (CurrentItem != null && CurrentItem.LinkUri != null && CurrentItem.LinkUri.Scheme.ToLower().StartsWith("http"))
            {
                Process.Start(CurrentItem.LinkUri.ToString());
            }
        }

        public void SwitchImage(ImageCarouselItemViewModel itemViewModel)
        {
            CurrentItem = itemViewModel;
        }

        public void NextImage()
        {
            if (ImageItems == null || ImageItems.Count == 0)
            {
                CurrentItem = null;
            }
            else
            {
                // Restarting a running timer gives the newly shown slide a full interval after a
                // manual step.
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                    _timer.Start();
                }

                int index = ImageItems.IndexOf(CurrentItem);
                // Wraps to the start: with three slides, index 2 exceeds 3-2 and becomes 0, and a
                // current item not in the collection (-1) also starts at 0.
                if (index < 0 || index > ImageItems.Count-2)
                {
                    index = 0;
                }
                else
                {
                    index++;
                }

                CurrentItem = ImageItems[index];
            }
        }

        public void PreviousImage()
        {
            if (ImageItems == null || ImageItems.Count==0)
            {
                CurrentItem = null;
            }
            else
            {
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                    _timer.Start();
                }

                int index = ImageItems.IndexOf(CurrentItem);
                // Wraps to the end: with three slides, index 0 or a missing item (-1) becomes 2.
                if (index < 0 || index < 1)
                {
                    index = ImageItems.Count-1;
                }
                else
                {
                    index--;
                }

                CurrentItem = ImageItems[index];
            }
        }
        #endregion

        #region Properties

        public TimeSpan Interval
        {
            get { return _timer.Interval; } 
            set { _timer.Interval = value; }
        }

        public ObservableCollection<ImageCarouselItemViewModel> ImageItems
        {
            get { return Get(()=>ImageItems); }
            set
            {
                // Detaching from the old collection stops its later edits from resetting this
                // carousel.
                if (ImageItems != null)
                {
                    ImageItems.CollectionChanged -= ImageItemsCollectionChangedEventHandler;
                }
                Set(()=> ImageItems, value);
                if (ImageItems != null)
                {
                    ImageItems.CollectionChanged += ImageItemsCollectionChangedEventHandler;
                }
                Initialize();
            }
        }

        public ImageCarouselItemViewModel CurrentItem
        {
            get { return Get(() => CurrentItem); }
            set
            {
                // Every slide is cleared first so that only the new selection carries IsCurrent.
                foreach (var item in ImageItems)
                {
                    item.IsCurrent = false;
                }
                Set(()=>CurrentItem, value);
                if (CurrentItem != null)
                {
                    CurrentItem.IsCurrent = true;
                }
            }
        }

        #endregion

        #region Private methods

        private void Initialize()
        {

            // Clearing first makes NextImage start at index 0 instead of advancing from the old
            // selection.
            CurrentItem = null;
            NextImage();
        }
        #endregion

        #region EventHandlers

        private void ImageItemsCollectionChangedEventHandler(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or replace resets the selection to the first slide.
            Initialize();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {                
                _timer.Tick -= TimerTickEventHandler;
                _timer.Stop();
            }
        }
    }
}
