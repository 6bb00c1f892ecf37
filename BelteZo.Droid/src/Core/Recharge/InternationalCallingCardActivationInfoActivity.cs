/*
 * Shows the result screen after a calling-card purchase. The screen holds the secret code as
 * selectable text, a title, a subtitle, an info line, a numbered list of tips and a Done button.
 * FindControls looks up the views, and SetupControls fills the fixed texts and prepares the tips
 * list. UpdateBindings and OnViewModelPropertyChanged then copy the secret code, title, busy state
 * and tips from the view model. The subtitle and info line are set twice: SetupControls writes the
 * international texts, and UpdateTips later replaces them with local or international ones based
 * on IsLocalCallingCardRecharge.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.Recharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class InternationalCallingCardActivationInfoActivity : ActivityBase<InternationalCallingCardActivationInfoViewModel>
	{
		private TextView _secretCodeTextView;
		private TextView _titleTextView;
		private TextView _subtitleTextView;
		private TextView _infoTextView;
		private RecyclerView _tipsRecyclerView;
		private OffsetDecorator _offsetDecorator;

		protected override int LayoutId => Resource.Layout.activity_international_calling_card_activation_info;

		public InternationalCallingCardActivationInfoActivity()
		{
		}

		public InternationalCallingCardActivationInfoActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindControls()
		{
			base.FindControls();

			_secretCodeTextView = FindViewById<TextView>(Resource.Id.secretCodeTextView);
			_titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _subtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
			_infoTextView = FindViewById<TextView>(Resource.Id.infoTextView);
			_tipsRecyclerView = FindViewById<RecyclerView>(Resource.Id.tipsRecyclerView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// These are the international defaults; UpdateTips overwrites the subtitle and the
			// info line once a view model is present.
			_subtitleTextView?.SetText(Localization.LocalizationHelpers.GetString("MobileRecharge_Congratulations_Subtitle"));
			_infoTextView?.SetText(Localization.LocalizationHelpers.GetString("InternationalCallingCard_SecretCodeTips"));
			ContinueButton?.SetText(Localization.LocalizationHelpers.GetString("Done"));

			SetupTipsRecyclerView();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Each property name maps to one refresh method, and UpdateBindings calls the same
			// set, so a full refresh and a single change leave the view in the same state.
			if (propertyName == nameof(ViewModel.SecretCode))
			{
				SetupSecretCode();
			}
			else if (propertyName == nameof(ViewModel.Title))
			{
				SetupTitleText();
			}
			else if (propertyName == nameof(ViewModel.IsBusy))
			{
				ContinueButton?.SetIsBusy(ViewModel?.IsBusy);
			}
			else if (propertyName == nameof(ViewModel.Tips))
			{
				UpdateTips();
			}
		}

		protected override void Cleanup()
		{
			_secretCodeTextView = null;
			_titleTextView = null;
            _subtitleTextView = null;
            _infoTextView = null;
			_tipsRecyclerView = null;

			base.Cleanup();
		}

		private void SetupSecretCode()
		{
			// Making the text selectable lets the user copy the code; it is reapplied together
			// with the text on every code change.
			_secretCodeTextView?.SetText(ViewModel?.SecretCode);
            _secretCodeTextView?.SetTextIsSelectable(true);
        }

		private void SetupTitleText()
		{
			if (_titleTextView == null)
			{
				return;
			}

			_titleTextView.SetText(ViewModel?.Title);
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			SetupSecretCode();
			SetupTitleText();
			ContinueButton?.SetIsBusy(ViewModel?.IsBusy);
			UpdateTips();
		}

		private void SetupTipsRecyclerView()
		{
			LinearLayoutManager layoutManager = new LinearLayoutManager(this);
			_tipsRecyclerView?.SetLayoutManager(layoutManager);

			// The guard keeps a second setup call from adding another decoration, since
			// RecyclerView keeps every decoration added and each copy would add its 10 offset
			// again.
			if (_offsetDecorator == null)
			{
				_offsetDecorator = new OffsetDecorator(this, 10);
				_tipsRecyclerView?.AddItemDecoration(_offsetDecorator);
			}
		}

		private void UpdateTips()
		{
			if (ViewModel == null)
			{
				return;
			}

			if (_tipsRecyclerView != null)
			{
				// A fresh adapter replaces the old one on every Tips change, carrying the tips
				// together with the activation phone number and the call command from the view
				// model.
				var adapter = new NumberedInstructionTipsAdapter(this,
					ViewModel?.Tips,
					true,
					ViewModel?.ActivationPhoneNumber,
					ViewModel?.CallToRechargeCommandAsync);
				_tipsRecyclerView.SetAdapter(adapter);
			}

			// Example: IsLocalCallingCardRecharge true picks the LocalCallingCard tip text and the
			// local congratulations subtitle; false restores the same international texts that
			// SetupControls wrote.
			var secretCodeTitle = ViewModel.IsLocalCallingCardRecharge
				? Localization.LocalizationHelpers.GetString("LocalCallingCard_SecretCodeTips")
                : Localization.LocalizationHelpers.GetString("InternationalCallingCard_SecretCodeTips");
			_infoTextView?.SetText(secretCodeTitle);

			var activationSubtitle = ViewModel.IsLocalCallingCardRecharge
				? Localization.LocalizationHelpers.GetString("MobileRecharge_LocalCallingCard_Congratulations_Subtitle")
                : Localization.LocalizationHelpers.GetString("MobileRecharge_Congratulations_Subtitle");
			_subtitleTextView?.SetText(activationSubtitle);
        }
	}
}
