/*
 * Collects a beneficiary's name and mobile number for mobile recharge, with a country selector, a
 * phonebook button and one shared error line. The wizard flow and the recharge method type in
 * NavigationServiceParameters decide field lengths, hints, the number prefix and whether the
 * country row is shown. Text typed into either field goes to the view model through
 * UpdateNameAsyncCommand or UpdatePhoneNumberAsyncCommand. Changes to Name, PhoneNumber, Country
 * and ErrorMessage come back through OnViewModelPropertyChanged into the fields.
 * SubscribeToViewEvents and UnsubscribeFromViewEvents must stay paired so that each handler
 * attached is later removed.
 */
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using BelteZo.Core.Modules.MobileRecharge.Beneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Services.Helpers;
using System;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MobileRechargeBeneficiaryDetailsActivity : ActivityBase<MobileRechargeBeneficiaryDetailsViewModel>
	{
		protected override int LayoutId => Resource.Layout.activity_mobilerecharge_beneficiary_details;

		protected override int StatusBarColorResourceId => Resource.Color.background_light;

		private TextInputLayoutEx _nameEditText;
		private TextInputLayoutEx _phoneNumberEditText;
		private AppCompatImageView _localCountryImageView;
		private LinearLayout _changeCountryLinearLayout;
		private TextView _changeCountryPrefixTextView;
		private AppCompatImageView _changeCountryImageView;
		private AppCompatImageView _selectCountryDropDownImageView;
		private TextView _errorMessageTextView;
		private ImageButton _phonebookImageButton;
		private TextView _personalDetailsTitleTextView;

		protected override void FindControls()
		{
			base.FindControls();

			_nameEditText = FindViewById<TextInputLayoutEx>(Resource.Id.nameEditText);
			_phoneNumberEditText = FindViewById<TextInputLayoutEx>(Resource.Id.phoneNumberEditText);
			_localCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.localCountryImageView);
			_changeCountryLinearLayout = FindViewById<LinearLayout>(Resource.Id.changeCountryLinearLayout);
			_changeCountryPrefixTextView = FindViewById<TextView>(Resource.Id.changeCountryPrefixTextView);
			_changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.changeCountryImageView);
			_selectCountryDropDownImageView = FindViewById<AppCompatImageView>(Resource.Id.selectCountryDropDownImageView);
			_errorMessageTextView = FindViewById<TextView>(Resource.Id.errorText);
			_phonebookImageButton = FindViewById<ImageButton>(Resource.Id.phonebookImageButton);
			_personalDetailsTitleTextView = FindViewById<TextView>(Resource.Id.personalDetailsTitleTextView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			SetupNameEditTextWithFloatingHint();
			SetupPhoneNumberEditTextWithFloatingHint();
			SetupCountrySelectionViews();

			_errorMessageTextView?.SetVisible(false);
			_errorMessageTextView?.ClearText();
			_personalDetailsTitleTextView?.SetText(LocalizationHelpers.GetString("Personal_Details"));
			_phonebookImageButton?.SetVisible(true);
            // The country row starts disabled even when SetupCountrySelectionViews makes it
            // visible.
            _changeCountryLinearLayout?.SetEnabled(false);
        }

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			if (_nameEditText != null)
			{
				// Each field's own SubscribeToViewEvents runs here, and its
				// UnsubscribeFromViewEvents runs in the matching method alongside removal of the
				// handler.
				_nameEditText.SubscribeToViewEvents();
				_nameEditText.TextChanged += NameTextChanged;
			}

			if (_phoneNumberEditText != null)
			{
				_phoneNumberEditText.SubscribeToViewEvents();
				_phoneNumberEditText.TextChanged += PhoneNumberTextChanged;
			}

			if (_phonebookImageButton != null)
			{
				_phonebookImageButton.Click += PhonebookImageButtonClick;
            }
		}

		protected override void UnsubscribeFromViewEvents()
		{
			if (_nameEditText != null)
			{
				_nameEditText.TextChanged -= NameTextChanged;
				_nameEditText.UnsubscribeFromViewEvents();
			}

			if (_phoneNumberEditText != null)
			{
				_phoneNumberEditText.UnsubscribeFromViewEvents();
				_phoneNumberEditText.TextChanged -= PhoneNumberTextChanged;
			}

			if (_phonebookImageButton != null)
			{
				_phonebookImageButton.Click -= PhonebookImageButtonClick;
			}

			// The base unsubscribe runs last, mirroring SubscribeToViewEvents, where the base runs
			// first.
			base.UnsubscribeFromViewEvents();
		}

		protected override void Cleanup()
		{
			_nameEditText = null;
			_phoneNumberEditText = null;
			_localCountryImageView = null;
			_changeCountryLinearLayout = null;
			_changeCountryPrefixTextView = null;
			_changeCountryImageView = null;
			_selectCountryDropDownImageView = null;
			_errorMessageTextView = null;

			base.Cleanup();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(ViewModel.Country))
			{
				UpdateCountry();
			}
			else if (propertyName == nameof(ViewModel.PhoneNumber))
			{
				UpdatePhoneNumber();
			}
			else if (propertyName == nameof(ViewModel.Name))
			{
				UpdateName();
            }
            else if (propertyName == "ErrorMessage")
			{
				UpdateErrorMessage();
			}
        }

		private void PhonebookImageButtonClick(object sender, EventArgs e)
		{
			// The command is started without awaiting, so the click handler returns at once;
			// ViewModel.ErrorHandler is passed to FireAndForgetSafeAsync for failures.
			ViewModel?.SelectContactAsyncCommand?
				.ExecuteAsync()
				.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void UpdatePhoneNumber()
		{
			if (_phoneNumberEditText != null)
			{
				_phoneNumberEditText.SetText(ViewModel?.PhoneNumber);

				// When the field has focus, the caret is moved to the end of the new text so
				// typing continues after the value the view model sent back.
				if (_phoneNumberEditText.EditText?.HasFocus == true)
				{
					_phoneNumberEditText.EditText?.SetSelection(_phoneNumberEditText.EditText?.Text?.Length ?? 0);
				}
			}
		}

		private void SetupNameEditTextWithFloatingHint()
		{
			if (_nameEditText == null)
			{
				return;
			}

			// Example: in the C3ToC3AddBeneficiary flow the field takes up to 30 alphanumeric
			// characters with nickname hints; every other flow allows 20 characters with the
			// default digit type and name hints.
			if (NavigationServiceParameters.WizardFlow == "C3ToC3AddBeneficiary")
			{
				_nameEditText.SetMaxLength(30);
				_nameEditText.SetDigitType(InputFieldDigitType.AlphaNumeric, false);
				_nameEditText.SetHint(LocalizationHelpers.GetString("Nickname"));
				_nameEditText.SetHintWhenFocused(LocalizationHelpers.GetString("DirectTransfer_Nickname_Hint"));
			}
			else
			{
				_nameEditText.SetMaxLength(20);
				_nameEditText.SetDigitType(InputFieldDigitType.Default, false);
				_nameEditText.SetHint(LocalizationHelpers.GetString("MobileRecharge_AddBeneficiary_Name"));
				_nameEditText.SetHintWhenFocused(LocalizationHelpers.GetString("MobileRecharge_AddBeneficiary_Name_Example"));
			}
			
            _nameEditText.SetIsMandatory(true);

			_nameEditText?.ShowKeyboard();
		}

		private void UpdateCountry()
		{
			// Country updates apply only when the selector is shown; otherwise the local flag view
			// stays and the prefix is left alone.
			if (GetCanChangeCountry())
			{
				// Example: a country with IsdCode 44 shows "+44", while a null country shows just
				// "+".
				_changeCountryPrefixTextView?.SetText("+" + ViewModel?.Country?.IsdCode);

				int resourceId = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2);
				_changeCountryImageView?.SetImageResourceEx(this, resourceId);
			}
		}

		private void SetupPhoneNumberEditTextWithFloatingHint()
		{
			if (_phoneNumberEditText == null)
			{
				return;
			}

			// Base settings come first: mandatory, number input, up to 9 digits and no prefix; the
			// branches below override only what differs.
			_phoneNumberEditText.SetIsMandatory(true);
			_phoneNumberEditText.SetHint(LocalizationHelpers.GetString("MobileRecharge_AddBeneficiary_MobileNumber"));
			_phoneNumberEditText?.SetHintWhenFocused(Localization.Strings.MobileRecharge_AddBeneficiary_Local_MobileNumber_Example);
            _phoneNumberEditText.SetInputType(InputTypes.ClassNumber);
			_phoneNumberEditText.SetDigitType(InputFieldDigitType.Default, false);
			_phoneNumberEditText?.SetMaxLength(9);
			_phoneNumberEditText.SetPrefix(null);

			// There are three outcomes. International outside the C3ToC3AddBeneficiary flow raises
			// the limit to 15 with the international example hint and keeps no prefix. The
			// C3ToC3AddBeneficiary flow or a Local method keeps 9 digits behind a non-editable
			// "+971 " prefix. Any other method type keeps 9 digits and no prefix.
			if (NavigationServiceParameters.WizardFlow != "C3ToC3AddBeneficiary" && NavigationServiceParameters.MobileRecharge.MethodType.EqualsCI("International"))
			{
                _phoneNumberEditText?.SetMaxLength(15);
                _phoneNumberEditText?.SetHintWhenFocused(Localization.Strings.MobileRecharge_AddBeneficiary_International_MobileNumber_Example);
            }
			else if (NavigationServiceParameters.WizardFlow == "C3ToC3AddBeneficiary" || NavigationServiceParameters.MobileRecharge.MethodType.EqualsCI("Local")) 
			{
                _phoneNumberEditText.SetPrefix(new NonEditableText
				{
					Value = "+971 "
                });
            }
        }

		private void UpdateName()
		{
			if (_nameEditText == null)
			{
				return;
			}

			_nameEditText.SetText(ViewModel?.Name);

			if (_nameEditText.EditText?.HasFocus == true)
			{
				_nameEditText.EditText?.SetSelection(_nameEditText.EditText?.Text?.Length ?? 0);
			}
		}

		private void NameTextChanged(object sender, string text)
		{
			// Each text change is forwarded as it is, and the command's task is not awaited.
			ViewModel?.UpdateNameAsyncCommand?.ExecuteAsync(text);
		}

		private void PhoneNumberTextChanged(object sender, string text)
		{
			ViewModel?.UpdatePhoneNumberAsyncCommand?.ExecuteAsync(text);
		}

		private void UpdateErrorMessage()
		{
			bool hasError = !string.IsNullOrWhiteSpace(ViewModel?.ErrorMessage);
            _errorMessageTextView?.SetText(ViewModel?.ErrorMessage);
			_errorMessageTextView?.SetVisible(hasError, false);

			// One message marks both fields as in error, since the error line is not tied to a
			// single field.
			_nameEditText?.SetHasError(hasError);
			_phoneNumberEditText?.SetHasError(hasError);
		}

		private void SetupCountrySelectionViews()
		{
			bool canChangeCountry = GetCanChangeCountry();

			// The fixed local flag and the selectable country row are never visible together.
			_localCountryImageView?.SetVisible(!canChangeCountry, false);
			_changeCountryLinearLayout?.SetVisible(canChangeCountry, false);

			if (canChangeCountry)
			{
				// These are initial values only; UpdateCountry replaces the prefix and the
				// flag_uae_24 image with the view model's country when Country changes.
				_changeCountryPrefixTextView?.SetText("+971");
				_changeCountryImageView?.SetImageResourceEx(this, Resource.Drawable.flag_uae_24);
				_selectCountryDropDownImageView?.SetImageResourceEx(this, Resource.Drawable.dropdown_24);
			}
		}

		private bool GetCanChangeCountry()
		{
			// The result is true only outside the C3ToC3AddBeneficiary flow and with method type
			// International; for example, that flow with International still gives false.
			bool result = NavigationServiceParameters.WizardFlow != "C3ToC3AddBeneficiary";
			result &= NavigationServiceParameters.MobileRecharge.MethodType.EqualsCI("International");

			return result;
		}

		private bool GetCanSelectPhoneNumberFromContacts()
		{
			return NavigationServiceParameters.WizardFlow != "C3ToC3AddBeneficiary";
		}
    }
}
