/*
 * Renders one tip card from a TipCellViewModel: a title, optional details and action text, and an
 * icon and background chosen by the cell type. NewInstance attaches the model. FindControls
 * collects the views and SetupControls fills them from the model once. A click on the parent
 * layout runs the model's NavigateAsyncCommand. Cleanup drops every control reference and the
 * model.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards.Tips;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.Dashboard.Cards.Tips
{
    public class TipFragment : FragmentBase
    {
        #region Controls

        private AppCompatImageView _leftImage;
        private AppCompatImageView _rightImage;
        private TextView _titleTextView;
        private TextView _detailsTextView;
        private TextView _actionTextView;
        private LinearLayout _actionLinearLayout;
        private LinearLayout _parentLinearLayout;

        #endregion

        #region Public Properties

        /// <summary>
        /// Set through NewInstance and read only in SetupControls and the click handler, so
        /// changing it after setup does not refresh the card.
        /// </summary>
        public TipCellViewModel TipCellViewModel { get; set; }

        #endregion

        #region Protected Properties

        protected override int LayoutId => Resource.Layout.fragment_tip;

        #endregion

        #region Constructors

        public TipFragment()
            : base()
        {
        }

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses to wrap an existing Java instance; the
        /// model is null on such an instance until it is set.
        /// </summary>
        protected TipFragment(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        #endregion

        #region Public Methods
        public static TipFragment NewInstance(TipCellViewModel tipCellViewModel)
        {
            return new TipFragment {TipCellViewModel = tipCellViewModel};
        }

        /// <summary>
        /// Clean-up all the view dependencies, called when the OnDestroyView is executed
        /// </summary>
        public override void Cleanup()
        {
            _leftImage = null;
            _rightImage = null;
            _titleTextView = null;
            _detailsTextView = null;
            _actionTextView = null;
            _actionLinearLayout = null;
            _parentLinearLayout = null;
            TipCellViewModel = null;

            base.Cleanup();
        }

        #endregion

        #region Protected Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _leftImage = view?.FindViewById<AppCompatImageView>(Resource.Id.leftImage);
            _rightImage = view?.FindViewById<AppCompatImageView>(Resource.Id.rightImage);
            _titleTextView = view?.FindViewById<TextView>(Resource.Id.titleTextView);
            _detailsTextView = view?.FindViewById<TextView>(Resource.Id.detailsTextView);
            _actionTextView = view?.FindViewById<TextView>(Resource.Id.actionTextView);
            _actionLinearLayout = view?.FindViewById<LinearLayout>(Resource.Id.tipActionLinearLayout);
            _parentLinearLayout = view?.FindViewById<LinearLayout>(Resource.Id.parentLinearLayout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // A null model passes a null title to the text view.
            _titleTextView.SetText(TipCellViewModel?.Title);
            SetCellType();

            SetupDetails(TipCellViewModel?.Details);
            SetupAction(TipCellViewModel?.Action);

            // Asks for a new layout pass after details and action rows may have been shown or
            // hidden.
            _parentLinearLayout?.RequestLayout();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The click is bound only when the parent layout was found, matching the guarded
            // unbind below.
            if (_parentLinearLayout != null)
            {
                UIHelpers.BindClick(_parentLinearLayout, ParentLinearLayoutOnClick);
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_parentLinearLayout != null)
            {
                UIHelpers.UnbindClick(_parentLinearLayout, ParentLinearLayoutOnClick);
            }
        }

        #endregion

        #region Private Methods

        #region Click Handlers

        private void ParentLinearLayoutOnClick(object sender, EventArgs e)
        {
            // FireAndForgetSafeAsync is called here without an error handler argument; with no
            // model or command nothing runs.
            TipCellViewModel?.NavigateAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync();
        }

        #endregion

        #endregion

        #region Helpers

        private void SetupAction(string action)
        {
            // The whole action row is hidden for a blank action, not just its text view; the text
            // is still assigned either way.
            _actionLinearLayout?.SetVisible(!string.IsNullOrWhiteSpace(action));
            _actionTextView?.SetText(action);
        }

        private void SetupDetails(string details)
        {
            // Blank or null details hide the details view, and the text is still assigned.
            _detailsTextView?.SetVisible(!string.IsNullOrWhiteSpace(details));
            _detailsTextView?.SetText(details);
        }

        private void SetCellType()
        {
            // Starts on the right-hand image; only Donate and NotExchanged switch to the left one.
            bool isLeftImage = false;
            
            // A null model counts as None, which no case matches: the layout's default
            // background stays and the unset right image is shown.
            switch (TipCellViewModel?.TipCellType ?? TipCellType.None)
            {
                case TipCellType.Donate:
                    isLeftImage = true;
                    _leftImage?.SetImageResourceEx(Activity, Resource.Drawable.ic_tip_hands, 0, 0);
                    _parentLinearLayout?.SetBackgroundResource(Resource.Drawable.white_1_shape);
                    break;

                case TipCellType.Donated:
                    _rightImage?.SetImageResourceEx(Activity, Resource.Drawable.ic_tip_okay, 0, 0);
                    _parentLinearLayout?.SetBackgroundResource(Resource.Drawable.white_2_shape);
                    break;

                case TipCellType.Exchanged:
                    _rightImage?.SetImageResourceEx(Activity, Resource.Drawable.ic_tip_certificate, 0, 0);
                    _parentLinearLayout?.SetBackgroundResource(Resource.Drawable.white_3_shape);
                    break;

                case TipCellType.NotExchanged:
                    isLeftImage = true;
                    _leftImage?.SetImageResourceEx(Activity, Resource.Drawable.ic_tip_no, 0, 0);
                    _parentLinearLayout?.SetBackgroundResource(Resource.Drawable.white_4_shape);
                    break;

                case TipCellType.Rewarded:
                    _rightImage?.SetImageResourceEx(Activity, Resource.Drawable.ic_tip_gift, 0, 0);
                    _parentLinearLayout?.SetBackgroundResource(Resource.Drawable.white_5_shape);
                    break;
            }

            // One image ends up visible and the other hidden. For example, Donated shows
            // ic_tip_okay on the right and hides the left image, while Donate shows ic_tip_hands
            // on the left and hides the right one.
            _leftImage?.SetVisible(isLeftImage);
            _rightImage?.SetVisible(!isLeftImage);
        }
        #endregion
    }
}
