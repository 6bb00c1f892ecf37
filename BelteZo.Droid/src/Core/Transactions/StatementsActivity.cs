/*
 * Shows a screen of statement types, with soft copy and hard copy options, and fills its labels
 * and icons from localized strings and drawables. FindControls stores the views and SetupControls
 * writes the fixed texts and images. OnViewModelPropertyChanged writes each fee line as a label
 * span joined to a value span through SetFormatedText. Tapping the soft copy container runs the
 * view model's soft copy command. Every view access is null-guarded, and Cleanup drops the view
 * references before the base cleanup runs.
 */
using System;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Transactions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using App = Android.App;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Transactions
{
    [App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatementsActivity : ActivityBase<StatementsViewModel>
    {
		#region Controls

		/// <summary>
		/// Each control field holds whatever FindViewById returned, so it is null when the layout
		/// has no matching id; the helpers and event code check for that before use.
		/// </summary>
		private TextView _selectTypeTextView;
        private TextView _softCopyTextView;
		private TextView _softCopyDetailsTextView;
        private TextView _softCopyPriceTextView;
        private TextView _hardCopyTextView;
		private TextView _hardCopyDetailsTextView;
        private TextView _hardCopyCostTextView;
        private AppCompatImageView _softCopyImageView;
        private AppCompatImageView _hardCopyImageView;
        private AppCompatImageView _rightArrowImageView;

        /// <summary>
        /// The one tappable area on this screen; SubscribeToViewEvents and
        /// UnsubscribeFromViewEvents add and remove the same handler on it.
        /// </summary>
        private ConstraintLayout _softCopyContainer;

		#endregion

		#region ActivityBase overrides

		protected override int LayoutId => Resource.Layout.activity_statements;
        protected override int StatusBarColorResourceId => Resource.Color.lightest_gray;

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
        }

		protected override void FindControls()
		{
			base.FindControls();

			_selectTypeTextView = FindViewById<TextView>(Resource.Id.statements_select_type_label);

			_softCopyTextView = FindViewById<TextView>(Resource.Id.statements_soft_copy_label);
			_softCopyDetailsTextView = FindViewById<TextView>(Resource.Id.statements_soft_copy_detail_1);
            _softCopyPriceTextView = FindViewById<TextView>(Resource.Id.statements_soft_copy_detail_2);

			_hardCopyTextView = FindViewById<TextView>(Resource.Id.statements_hard_copy_label);
			_hardCopyDetailsTextView = FindViewById<TextView>(Resource.Id.statements_hard_copy_detail_1);
            _hardCopyCostTextView = FindViewById<TextView>(Resource.Id.statements_hard_copy_detail_2);

			_softCopyImageView = FindViewById<AppCompatImageView>(Resource.Id.statements_soft_copy_image);
			_hardCopyImageView = FindViewById<AppCompatImageView>(Resource.Id.statements_hard_copy_image);
			_rightArrowImageView = FindViewById<AppCompatImageView>(Resource.Id.statements_right_arrow_image);

			_softCopyContainer = FindViewById<ConstraintLayout>(Resource.Id.statements_soft_copy_container);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Relies on FindControls having run first; with unset fields each SetText call returns
			// without effect.
			SetText(_selectTypeTextView, LocalizationHelpers.GetString("Select_Statement_Type"));
			SetText(_softCopyTextView, LocalizationHelpers.GetString("Soft_Copy"));
			// This text comes from the Strings class, while the other labels go through
			// LocalizationHelpers.
			SetText(_softCopyDetailsTextView, Strings.Soft_Copy_Details);
			SetText(_hardCopyTextView, LocalizationHelpers.GetString("Hard_Copy"));
			SetText(_hardCopyDetailsTextView, LocalizationHelpers.GetString("Hard_Copy_Details"));

			// The null-conditional skips an image view the layout lacked, so a missing icon view
			// leaves the other two icons unaffected.
			_softCopyImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.ic_email_orange));
            _hardCopyImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.ic_statement_orange));
			_rightArrowImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.right_arrow));
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Fee texts are set only when the view model raises these changes; until then the fee
			// lines stay as in the layout.
			if(propertyName is nameof(StatementsViewModel.HardCopyStatementFee))
			{
				// The label text is looked up again on every fee change and placed before the fee,
				// for example the Cost label followed by a fee of 15; a null ViewModel passes a
				// null fee.
				SetFormatedText(_hardCopyCostTextView, LocalizationHelpers.GetString("Cost"), ViewModel?.HardCopyStatementFee);
			} else if(propertyName is nameof(StatementsViewModel.SoftCopyStatementFee))
			{
				SetFormatedText(_softCopyPriceTextView, LocalizationHelpers.GetString("Price"), ViewModel?.SoftCopyStatementFee);
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// Only the soft copy container gets a click handler, so the hard copy option is
			// display only.
			if (_softCopyContainer != null)
			{
				_softCopyContainer.Click += SoftCopyContainerOnClicked;
			}
		}

		protected override void UnsubscribeFromViewEvents()
		{
			base.UnsubscribeFromViewEvents();
            if (_softCopyContainer != null)
            {
                // Removal mirrors the null check in SubscribeToViewEvents, so it only removes a
                // handler that could have been added.
                _softCopyContainer.Click -= SoftCopyContainerOnClicked;
            }
        }

        #endregion

		#region Event handlers

		private void SoftCopyContainerOnClicked(object sender, EventArgs e)
		{
			// The tap does nothing when ViewModel or its command is null; otherwise the handler
			// returns without awaiting the command, and FireAndForgetSafeAsync receives the view
			// model's error handler.
			ViewModel?.SoftCopyAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

        #endregion

        #region Cleanup

        protected override void Cleanup()
		{
				// Nulls all eleven control fields assigned in FindControls; after this, every
				// helper and subscription check sees null and skips its view.
				_selectTypeTextView = null;
				_softCopyTextView = null;
				_softCopyDetailsTextView = null;
                _softCopyPriceTextView = null;
                _hardCopyTextView = null;
				_hardCopyDetailsTextView = null;
                _hardCopyCostTextView = null;
                _softCopyImageView = null;
				_hardCopyImageView = null;
				_rightArrowImageView = null;
				_softCopyContainer = null;

             base.Cleanup();
		}

		#endregion

		#region Private helpers

		private void SetText(TextView textView, string text)
		{
			// Lets callers pass a control that the layout lacked, without a separate check at each
			// call site.
			if (textView is null)
			{
				return;
			}

			textView.SetText(text);
		}

		/// <summary>
		/// Builds one text from a label span and a value span, both in darkGreyTwo at size 12; the
		/// label and value can take different weights.
		/// </summary>
		private void SetFormatedText(TextView textView, string firstPart, string secondPart)
		{
            if(textView == null)
			{
				return;
			}

            Java.Lang.ICharSequence label = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_light, firstPart, Resource.Color.darkGreyTwo, 12);
            Java.Lang.ICharSequence value = SpannableHelpers.GetFormattedText(this, Resource.Integer.WeightRegular, secondPart, Resource.Color.darkGreyTwo, 12);

            // Concat joins the label span and the value span in that order, so the value directly
            // follows the label, with no separator added here.
            textView.TextFormatted = SpannableHelpers.Concat(label, value);
        }

        #endregion
    }
}
