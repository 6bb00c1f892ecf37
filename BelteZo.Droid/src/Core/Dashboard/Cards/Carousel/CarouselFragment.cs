/*
 * Renders one carousel page for a CarouselCardViewModel. NewInstance stores the model and two
 * sizing ratios. SetupControls then sizes the image and loads it from the model's MediaUrl. The
 * view-event hooks wire a click on the root layout and a PropertyChanged listener on the model. A
 * click raises OnCarouselCardClickEventHandler, sends the model's Id to the EvvaDor tracker and
 * runs the model's SelectAsyncCommand, in that order, while IsBusy changes on the model drive the
 * busy spinner.
 */
using System;

using AndroidX.AppCompat.Widget;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using BelteZo.Core.Modules.Dashboard.Cards.Carousel;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;

namespace BelteZo.Droid.Core.Dashboard.Cards.Carousel
{
    /// <summary>
    /// One carousel page that shows a promotional image, reports clicks to EvvaDor and runs the
    /// item's select command.
    /// </summary>
    public class CarouselFragment : FragmentBase
    {
        #region Fields

        /// <summary>
        /// Ratio passed to CarouselHelpers for the image height, together with _widthRatio; it
        /// stays 0 unless NewInstance is given a value.
        /// </summary>
        private double _heightWidthRatio;
        /// <summary>
        /// Ratio passed to CarouselHelpers for both the image width and the image height; it is 0
        /// when NewInstance is called without it.
        /// </summary>
        private double _widthRatio;

        #endregion

        #region Controls

        private AppCompatImageView _carouselImage;
        private RelativeLayout _parentRelativeLayout;

        private ElriFen _busySpinner;

        #endregion

        #region Public Properties

        public CarouselCardViewModel CarouselCardModel { get; set; }

        /// <summary>
        /// Raised first on a page click, before the tracking call and the select command, with this
        /// fragment as sender and empty event args.
        /// </summary>
        public EventHandler OnCarouselCardClickEventHandler { get; set; }

        #endregion

        #region Constructors

        public CarouselFragment()
            : base()
        {
        }

        #endregion

        #region Protected properties

        protected override int LayoutId => Resource.Layout.carousel_cell;

        #endregion

        #region Public Methods

        /// <summary>
        /// Drops the image, layout and model references before the base cleanup; the busy spinner
        /// reference is kept.
        /// </summary>
        public override void Cleanup()
        {
            _carouselImage = null;
            _parentRelativeLayout = null;
            CarouselCardModel = null;

            base.Cleanup();
        }

        /// <summary>
        /// The ratios are private fields, so this factory is where they get set; a fragment made
        /// with the parameterless constructor keeps both at 0 and has no model.
        /// </summary>
        public static CarouselFragment NewInstance(CarouselCardViewModel carouselCardModel, double heightWidthRatio = 0, double widthRatio = 0)
        {
            var frag = new CarouselFragment { CarouselCardModel = carouselCardModel };
            frag._heightWidthRatio = heightWidthRatio;
            frag._widthRatio = widthRatio;
            return frag;
        }

        #endregion

        #region Protected Methods

        #region Control life cycle

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _carouselImage = view?.FindViewById<AppCompatImageView>(Resource.Id.cardImageAvatar);
            _parentRelativeLayout = view?.FindViewById<RelativeLayout>(Resource.Id.relativeCard);
            _busySpinner = view?.FindViewById<ElriFen>(Resource.Id.busySpinner);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // A null model gives a null URL, which hides the image in SetupImage.
            SetupImage(CarouselCardModel?.MediaUrl);

            // Asks for a new layout pass after SetupImage has replaced the image's layout
            // parameters.
            _parentRelativeLayout?.RequestLayout();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_parentRelativeLayout != null)
            {
                UIHelpers.BindClick(_parentRelativeLayout, ParentRelativeLayoutOnClick);
            }

            // Paired with the removal in UnsubscribeFromViewEvents, so the model stops calling
            // into this fragment once its view events are dropped.
            if (CarouselCardModel != null)
            {
                CarouselCardModel.PropertyChanged += CarouselCardModelPropertyChanged;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_parentRelativeLayout != null)
            {
                UIHelpers.UnbindClick(_parentRelativeLayout, ParentRelativeLayoutOnClick);
            }

            if (CarouselCardModel != null)
            {
                CarouselCardModel.PropertyChanged -= CarouselCardModelPropertyChanged;
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region Click Handlers

        private void ParentRelativeLayoutOnClick(object sender, EventArgs e)
        {
            OnCarouselCardClickEventHandler?.Invoke(this, EventArgs.Empty);

            // With a null model the tracker receives a null Id; with no tracker instance nothing
            // is sent.
            AndroidEvvaDorEventTracker.EvvaDorApiInstance?.PushDisplayUnitClickedEventForID(CarouselCardModel?.Id);

            // The result of ExecuteAsync is discarded, so the click handler returns without
            // waiting for the command.
            CarouselCardModel?.SelectAsyncCommand?.ExecuteAsync();
        }

        #endregion

        #region Load Data

        private void SetupImage(string imageUrl)
        {
            // Visibility is set before the try block, so a blank or missing URL hides the image
            // even if the sizing below throws.
            _carouselImage?.SetVisible(!string.IsNullOrWhiteSpace(imageUrl));

            // Any exception from sizing or loading is caught and dropped here, so SetupControls
            // still goes on to RequestLayout.
            try
            {
                // Width comes from the width ratio alone and height from both ratios, each
                // resolved against the hosting Activity.
                _carouselImage.LayoutParameters = new RelativeLayout.LayoutParams(
                    CarouselHelpers.GetCarouselImageWidth(Activity, _widthRatio),
                    CarouselHelpers.GetCarouselHeight(Activity, _heightWidthRatio, _widthRatio));

                _carouselImage?.SetImageResourceEx(Activity, imageUrl, ImageUrlTypes.Url);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Property Change Methods

        private void CarouselCardModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only IsBusy is acted on; any other property name falls through the switch with
                // no effect.
                case nameof(CarouselCardViewModel.IsBusy):
                    UpdateBusyProgressBar(); break;
            }
        }

        private void UpdateBusyProgressBar()
        {
            // Without a model there is no busy state to read, so the spinner is left as it is.
            if (CarouselCardModel != null)
            {
                _busySpinner?.Show(CarouselCardModel.IsBusy);
            }
        }

        #endregion

        #endregion
    }
}
