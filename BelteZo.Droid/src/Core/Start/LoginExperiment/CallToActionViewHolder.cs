/*
 * Shows one call-to-action row: the view's text is the localized string named by the bound item's
 * StringResourceKey. A tap passes that item to the delegate given at construction. Both setup and
 * click read the item from Data, so a recycled holder reports whichever item it currently holds.
 * Cleanup clears the text view and the delegate.
 */
using System;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Start.LoginExperiment
{
    public class CallToActionViewHolder : ViewHolderBase
    {
        #region Fields

        private TextView _textViewCTA;
        private Action<CallToAction> _callToActionDelegate;

        #endregion

        #region Ctors

        public CallToActionViewHolder(View itemView, Action<CallToAction> callToActionDelegate) : base(itemView)
        {
            _callToActionDelegate = callToActionDelegate;
        }

        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _textViewCTA = view.FindViewById<TextView>(Resource.Id.callToActionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // When Data is not a CallToAction, setup stops here and the text keeps whatever it
            // showed before.
            if (!(Data is CallToAction callToAction))
                return;

            if (_textViewCTA != null)
            {
                var cta = LocalizationHelpers.GetString(callToAction.StringResourceKey);
                _textViewCTA.SetText(cta);
                _textViewCTA.Clickable = true;
                _textViewCTA.Enabled = true;
                // OnButtonClick is removed before it is added again, so setting up the same holder
                // repeatedly leaves the click handler attached once.
                _textViewCTA.UnbindClick(OnButtonClick);
                _textViewCTA.BindClick(OnButtonClick);
            }
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // Data is read at click time, not captured at setup, so the delegate gets the item
            // bound at that moment.
            if (Data is CallToAction callToAction)
            {
                _callToActionDelegate?.Invoke(callToAction);
            }
        }

        protected override void Cleanup()
        {
            _textViewCTA = null;
            _callToActionDelegate = null;
            base.Cleanup();
        }

        #endregion

        #region Event Handlers

        #endregion
    }
}
