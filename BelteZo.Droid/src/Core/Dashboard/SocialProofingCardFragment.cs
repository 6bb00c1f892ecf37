/*
 * Dashboard card that shows a user count and a styled sentence built from the view model's
 * SocialProofing data. The text is rebuilt on setup and again whenever SocialProofing changes, so
 * data that arrives late still appears. Tapping the card container starts the view model's
 * ContinueAsyncCommand. Cleanup clears the view references before the base cleanup.
 */
using System;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.Dashboard
{
	public class SocialProofingCardFragment : FragmentBase<SocialProofingCardViewModel>
	{
		private ConstraintLayout? _socialProofingCardContainer;
		private TextView? _numberOfUsersTextView;
		private TextView? _socialProofingCardDetailsTextView;
		protected override int LayoutId => Resource.Layout.dashboard_social_proofing_card;

		protected override void FindControls(View? view)
		{
			base.FindControls(view);
			
			_socialProofingCardContainer = view?.FindViewById<ConstraintLayout>(Resource.Id.dashboardSocialProofingCard_cardContainer);
			_numberOfUsersTextView = view?.FindViewById<TextView>(Resource.Id.dashboardSocialProofingCard_numberOfUsers);
			_socialProofingCardDetailsTextView = view?.FindViewById<TextView>(Resource.Id.dashboardSocialProofingCard_details);
		}

		protected override void SetupControls(View? view)
		{
			base.SetupControls(view);

			UpdateSocialProofingCardTextViews();
		}

		protected override void OnViewModelPropertyChanged(string? propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Only a SocialProofing change rebuilds the text; every other property name passes
			// through to the base handler alone.
			if (propertyName == nameof(ViewModel.SocialProofing))
			{
				UpdateSocialProofingCardTextViews();
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// The same method is passed to both BindClick and UnbindClick, so the unbind matches
			// this bind.
			_socialProofingCardContainer.BindClick(OnSocialProofingCardContainerClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_socialProofingCardContainer.UnbindClick(OnSocialProofingCardContainerClick);

			base.UnsubscribeFromViewEvents();
		}

		public override void Cleanup()
		{
			_socialProofingCardContainer = null;
			_numberOfUsersTextView = null;
			_socialProofingCardDetailsTextView = null;
			
			base.Cleanup();
		}

		private void OnSocialProofingCardContainerClick(object? sender, EventArgs e)
		{
			// The command is started without awaiting it; FireAndForgetSafeAsync receives the view
			// model's ErrorHandler for its failures, and nothing runs if the view model or command
			// is null.
			ViewModel?.ContinueAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void UpdateSocialProofingCardTextViews()
		{
			try
			{
				// This runs both from SetupControls and from property changes, so it returns
				// quietly when either text view is missing or no SocialProofing data has arrived
				// yet.
				if (_numberOfUsersTextView is null || _socialProofingCardDetailsTextView is null || ViewModel?.SocialProofing is not { } socialProofing)
				{
					return;
				}

				_numberOfUsersTextView.SetText(socialProofing.NoOfUsers.ToString());

				// Every span uses gray_900 at size 14. The fixed localized phrases are bold, while
				// the data values (country and corporate name) use the regular font.
				var textSpan1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_bold, LocalizationHelpers.GetString("SocialProofingCardTextSpan1"), Resource.Color.gray_900, 14, false);
				var textSpan3 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_bold, LocalizationHelpers.GetString("SocialProofingCardTextSpan3"), Resource.Color.gray_900, 14, false);
				var countryNameSpan = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_regular, socialProofing.CountryName, Resource.Color.gray_900, 14, false);
				
				// Without a corporate name the sentence is span1 + span3 + country. With one it
				// becomes span1 + span2 + corporate name + span3 + country.
				if (string.IsNullOrWhiteSpace(socialProofing.CorporateName))
				{
					_socialProofingCardDetailsTextView.SetTextFormatted(SpannableHelpers.Concat(textSpan1, textSpan3, countryNameSpan));
				}
				else
				{
					var textSpan2 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_bold, LocalizationHelpers.GetString("SocialProofingCardTextSpan2"), Resource.Color.gray_900, 14, false);
					// The appended space keeps the corporate name from running into the span3
					// phrase that follows it.
					var corporateNameSpan = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_regular, socialProofing.CorporateName + " ", Resource.Color.gray_900, 14, false);

					_socialProofingCardDetailsTextView.SetTextFormatted(SpannableHelpers.Concat(textSpan1, textSpan2, corporateNameSpan, textSpan3, countryNameSpan));
				}

			}
			catch (Exception ex)
			{
				// Exceptions are passed to the event tracker and not rethrown, so a failure leaves
				// the card's previous text in place; the returned task is not awaited.
				ViewModel?.EventTracker?.ErrorAsync(ex);
			}
		}
	}
}
