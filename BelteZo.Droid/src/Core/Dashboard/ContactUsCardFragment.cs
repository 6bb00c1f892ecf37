/*
 * Shows the dashboard contact card: a localized title and details text, plus a tappable container
 * that starts the view model's WhatsApp chat command. The click handler is attached in
 * SubscribeToViewEvents and removed in UnsubscribeFromViewEvents. Cleanup then drops the three
 * view references before the base cleanup runs.
 */
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Base;
using BelteZo.Core.Modules.Dashboard.Cards;
using AndroidX.RecyclerView.Widget;
using System;
using System.Text;
using AndroidX.Core.Content;
using Android.Graphics.Drawables;
using IOnClickListener = Android.Views.View.IOnClickListener;
using Android.Views;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard
{
    public class ContactUsCardFragment : FragmentBase<ContactUsCardViewModel>
    {
        #region Fields

        private LinearLayout _helpContainer;
        private TextView _titleTextView;
        private TextView _detailsTextView;

        #endregion

        #region Override Methods

        protected override int LayoutId => Resource.Layout.FragmentContactUsCard;

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _helpContainer = view.FindViewById<LinearLayout>(Resource.Id.contactHelpContainer);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.contactCardTitle);
            _detailsTextView = view.FindViewById<TextView>(Resource.Id.contactCardDetails);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _titleTextView?.SetText(LocalizationHelpers.GetString("ContactCardTitle"));
            _detailsTextView?.SetText(LocalizationHelpers.GetString("ContactCardDetails"));
        }

        /// <summary>
        /// Attached only when the container was found, so a layout without it has no click
        /// behaviour.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_helpContainer is not null)
                _helpContainer.Click += HelpContainerClick;
        }

        /// <summary>
        /// Detaches before the base class unsubscribes, using the same method group so the handler
        /// attached above is removed.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_helpContainer is not null)
                _helpContainer.Click -= HelpContainerClick;

            base.UnsubscribeFromViewEvents();
        }

        public override void Cleanup()
        {
            _helpContainer = null;
            _titleTextView = null;
            _detailsTextView = null;

            base.Cleanup();
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Reads the view model and command once into locals and returns quietly if either is
        /// missing. The chat command runs without being awaited, and any failure goes to the view
        /// model's ErrorHandler captured here.
        /// </summary>
        private void HelpContainerClick(object sender, EventArgs e)
        {
            var viewModel = ViewModel;
            if (viewModel == null)
                return;

            var command = viewModel.StartWhatsAppChatAsyncCommand;
            if(command == null)
                return;

            var errorHandler = viewModel.ErrorHandler;

            command.ExecuteAsync().FireAndForgetSafeAsync(errorHandler);
        }
        #endregion
    }
}
