/*
 * Fills one subscription card in a list. The card's state comes from the shared value-props
 * response in NavigationServiceParameters, not from the row's own Data. That response decides
 * whether the activate container or the status bar shows, and whether the status reads active or
 * expiring soon. FindControls caches the views and SetupControls fills text, colours and icons and
 * wires the clicks. The activate button and the view-details text both go through OnItemViewClick,
 * which runs the injected command with Data cast to Subscription. Cleanup drops the command and
 * context, so later clicks do nothing.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Buttons;
using BelteZo.Models.QuavoZo;
using ConstraintLayout = AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using ButtonWithSpinner = BelteZo.Droid.Controls.ButtonWithSpinner;

namespace BelteZo.Droid.Core.Subscriptions
{
    public class QuavoZoSubscriptionItemViewHolder: ViewHolderBase
    {
        /// <summary>
        /// Command run with the bound Subscription on click. Cleanup sets it to null, and
        /// OnItemViewClick checks for that.
        /// </summary>
        private IAsyncCommand<Subscription> _itemClickCommand;
        
        /// <summary>
        /// Needed only to resolve the two status colours in SetupControls.
        /// </summary>
        private Context _context;
        private TextView _viewDetailsTextView;
        private TextView _lifeInsuranceTextView;
        private TextView _luckyDrawTextView;
        private TextView _threeMoreTextView;
        private TextView _subscriptionStatusButtonTextView;
        private ImageView _statusImageView;
        private ButtonWithSpinner _activateButton;
        private LinearLayout _activateButtonContainer;
        private ConstraintLayout.ConstraintLayout _statusButtonBar;

        public QuavoZoSubscriptionItemViewHolder(Context context, View itemView, IAsyncCommand<Subscription> itemClickCommand) : base(itemView)
        {
            _context = context;
            _itemClickCommand = itemClickCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _viewDetailsTextView = view.FindViewById<TextView>(Resource.Id.viewDetailsTextView);
            _lifeInsuranceTextView = view.FindViewById<TextView>(Resource.Id.lifeInsuranceTextView);
            _luckyDrawTextView = view.FindViewById<TextView>(Resource.Id.luckyDrawTextView);
            _threeMoreTextView = view.FindViewById<TextView>(Resource.Id.threeMoreTextView);
            _subscriptionStatusButtonTextView = view.FindViewById<TextView>(Resource.Id.subscriptionStatusButtonTextView);
            _statusImageView = view.FindViewById<ImageView>(Resource.Id.statusImageView);
            
            _activateButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.activateButton);
            // The null-conditional call skips styling when the layout has no view with this id.
            // The clear style is set once here, before SetupControls gives the button its text.
            _activateButton?.SetButtonType(ButtonStyleType.Clear);
            _activateButtonContainer = view.FindViewById<LinearLayout>(Resource.Id.activateButtonContainer);
            
            _statusButtonBar = view.FindViewById<ConstraintLayout.ConstraintLayout>(Resource.Id.statusButtonBar);
        }

        protected override void SetupControls()
        {
            // Any exception in this block, for example from null navigation data, is swallowed.
            // The remaining steps are skipped, but base.SetupControls below still runs.
            try
            {
                // Read from shared navigation parameters, so every card bound from the same
                // response shows the same activation state.
                var valuePropsData = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                var isSubscriptionCanceled = valuePropsData.Data.UserHasCanceled;
                
                // The two calls are complementary: an inactive subscription shows only the
                // activate container, and an active one shows only the status bar.
                UIHelpers.SetVisible(_activateButtonContainer, !valuePropsData.Data.IsActive , false);
                UIHelpers.SetVisible(_statusButtonBar, valuePropsData.Data.IsActive, false);
                
                UIHelpers.SetText(_viewDetailsTextView, LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Button"));
                UIHelpers.SetText(_lifeInsuranceTextView, LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Life_Insurance"));
                UIHelpers.SetText(_luckyDrawTextView, LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Lucky_Draw"));
                UIHelpers.SetText(_threeMoreTextView, LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Three_More"));
                UIHelpers.SetText(_activateButton, LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Active_Button"));
                var activeStatusString = LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Active");
                var expireSoonStatusString = LocalizationHelpers.GetString("QuavoZo_Subscribe_Manage_Card_Expire_Soon");
                var activeColor = ResourceHelpers.GetColor(_context, Resource.Color.PrimaryColor);
                var expireSoonColor = ResourceHelpers.GetColor(_context, Resource.Color.ExpireSoonBorderColor);
                var activeId = Resource.Drawable.ic_tick_24dp;
                var expireSoonId = Resource.Drawable.ic_tick_grey_24dp;
                // The three ternaries use one test. A value of true gives the expire-soon colour,
                // grey tick and expire-soon text. False or null gives the primary colour, normal
                // tick and active text.
                _subscriptionStatusButtonTextView.SetTextColor(isSubscriptionCanceled == true ? expireSoonColor : activeColor);
                _statusImageView.SetImageResource(isSubscriptionCanceled == true ? expireSoonId : activeId);
                UIHelpers.SetText(_subscriptionStatusButtonTextView, isSubscriptionCanceled == true ? expireSoonStatusString : activeStatusString);
                // Both views share one handler, so tapping either one runs the same command as a
                // tap on the whole item.
                _activateButton.Click += OnClickSecondaryCTA;
                _viewDetailsTextView.Click += OnClickSecondaryCTA;
            }
            catch
            {
            }
            
            // Outside the try, so base setup happens whether or not the block above threw.
            base.SetupControls();
        }

        /// <summary>
        /// Routes button and text taps into OnItemViewClick, so every click path uses one command
        /// call.
        /// </summary>
        private void OnClickSecondaryCTA(object? sender, EventArgs e)
        {
            OnItemViewClick();
        }

        /// <summary>
        /// After this, OnItemViewClick returns early because the command is null.
        /// </summary>
        protected override void Cleanup()
        {
            _itemClickCommand = null;
            _context = null;
            _viewDetailsTextView = null;
            _lifeInsuranceTextView = null;
            _luckyDrawTextView = null;
            _threeMoreTextView = null;
            _subscriptionStatusButtonTextView = null;
            _statusImageView = null;
            base.Cleanup();
        }

        /// <summary>
        /// Casting Data to Subscription throws if Data holds another type. The command's task is
        /// handed off without an error handler and is not awaited.
        /// </summary>
        protected override void OnItemViewClick()
        {
            if (_itemClickCommand == null) return;
            TaskUtilities.FireAndForgetSafeAsync(_itemClickCommand.ExecuteAsync((Subscription)Data));
        }
    }
}
