/*
 * Runs the app's account flows end to end, as a person taps and types: language choice, sign-in
 * and sign-out, biometrics, sign-up, recovery, password and number changes, device binding, deep
 * links and pushes. Each test starts from AppHost.Launch, a fresh install, or from the private
 * SignIn for an account-changing seed user, then steps through screens with Continue, Type, Pick
 * and Answer, checking the front activity's type name after every step. Relaunch keeps the same
 * data folder to act as a restart rather than a reinstall. Tests that change an account put the
 * password, phone number or device binding back at the end, because the backend is shared by every
 * test.
 */
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Token;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>Language, sign-in and out, sign-up, recovery, credential changes, push and deep links.</summary>
    public class AuthJobsTests
    {
        /// <summary>A user of the seed kept for the flows that change an account, so the main seed user stays as it is.</summary>
        private const string Phone = "00971502223344", Password = "sharjah@2024", Card = "4567890177773333", Cvv = "246", Pin = "9753";

        /// <summary>
        /// Covers the choice at first start, a change from the introductive page, and that the
        /// change survives a restart.
        /// </summary>
        [Fact]
        public void A_language_is_chosen_at_the_first_start_and_changed_on_the_introductive_page_and_is_used_from_the_next_start()
        {
            // The localization helpers hold process-wide static state that this test changes, so
            // it is saved here and restored in finally for the tests that run later.
            var (resources, errors, culture) = (LocalizationHelpers.StringResources, LocalizationHelpers.ErrorResources, LocalizationHelpers.CurrentCulture);
            try
            {
                // Index 2 taps the third row of the language list; the label asserted below shows
                // which language that row is.
                AppHost.Launch(language: 2);
                Assert.Equal("IntroductivePageActivity", AppHost.Screen);
                Assert.Equal("हिन्दी (Hindi)", AppHost.Text("changeLanguageTextView"));
                // WaitFor polls, so the check passes once the chosen language's strings are in
                // place, not only if they are ready on the first look.
                Assert.True(Device.WaitFor(() => LocalizationHelpers.GetString("ML_Language") == "भाषा"));

                AppHost.Click("changeLanguageTextView");
                Assert.Equal("SelectLanguageActivity", AppHost.Screen);
                // Second row of the list, which the asserted label shows is Arabic.
                Pick("selectLanguageRecyclerView", 1);
                AppHost.Click("ContinueButton");
                Assert.Equal("IntroductivePageActivity", AppHost.Screen);
                Assert.Equal("العربية (Arabic)", AppHost.Text("changeLanguageTextView"));
                Assert.Equal("اللغة", LocalizationHelpers.GetString("ML_Language"));

                // Dropping the loaded strings means the Arabic text checked after the restart must
                // come from the choice the app stored, not from strings still in memory.
                LocalizationHelpers.StringResources = null;
                // Same data folder, so the stored language is still there.
                Relaunch();
                Assert.Equal("IntroductivePageActivity", AppHost.Screen);
                Assert.Equal("العربية (Arabic)", AppHost.Text("changeLanguageTextView"));
                Assert.True(Device.WaitFor(() => LocalizationHelpers.GetString("ML_Language") == "اللغة"));
            }
            finally
            {
                (LocalizationHelpers.StringResources, LocalizationHelpers.ErrorResources, LocalizationHelpers.CurrentCulture) = (resources, errors, culture);
            }
        }

        /// <summary>
        /// Also checks that no biometrics token is kept after signing out.
        /// </summary>
        [Fact]
        public void Signing_in_on_a_phone_without_biometrics_skips_their_set_up_and_signing_out_ends_the_session()
        {
            // SignedIn has already answered the ATM PIN prompt, so the dashboard is in front and a
            // token must exist.
            AppHost.SignedIn();
            var tokens = Container.Current.Resolve<ITokenManager>();
            Assert.NotNull(tokens.GetTokenAsync(CancellationToken.None).Result);

            // Fifth item of the main menu, which leads to the profile.
            Pick("MainMenu", 4);
            Assert.Equal("ProfileActivity", AppHost.Screen);
            AppHost.Click("logout_text_view");
            // The logout dialog's confirm button is found by its localized text.
            Answer("CTA_Logout");
            Assert.Equal("IntroductivePageActivity", AppHost.Screen);
            // No fingerprint was enabled on this phone, so signing out must leave no biometrics
            // token behind.
            Assert.Null(tokens.GetBiometricsTokenAsync(CancellationToken.None).Result);

            AppHost.Click("ContinueButton");
            Assert.Equal("LoginActivity", AppHost.Screen);
        }

        /// <summary>
        /// Uses three starts: password sign-in with biometrics enabled, a second password sign-in
        /// that binds the phone, then a start that signs in without the form.
        /// </summary>
        [Fact]
        public void On_a_phone_with_a_fingerprint_biometric_sign_in_is_enabled_at_sign_in_and_used_at_a_start_once_the_phone_is_the_users()
        {
            // Set back in finally, so later tests run on a phone without a fingerprint even if a
            // step here fails.
            Device.Fingerprint = true;
            try
            {
                AppHost.Launch();
                AppHost.SignIn(BackendHost.Phone, BackendHost.Password);
                // With a fingerprint present, sign-in stops at the permission screen before the
                // dashboard.
                Assert.Equal("BiometricLoginPermissionActivity", AppHost.Screen);
                AppHost.Click("enabledButton");
                ToDashboard();

                // The next sign-in by password on this phone, by the user who signed in last, marks the phone as theirs.
                Relaunch();
                AppHost.SignIn(BackendHost.Phone, BackendHost.Password);
                ToDashboard();

                Relaunch();
                // Continue with no form filled in: this start is signed in by biometrics, not by
                // password.
                AppHost.Click("ContinueButton");
                ToDashboard();
            }
            finally
            {
                Device.Fingerprint = false;
            }

            // Shared by all three starts, because either the ATM PIN prompt or the dashboard may
            // come first.
            static void ToDashboard()
            {
                // Signing in goes on off the UI thread after the start page looks quiet again.
                Device.WaitFor(() => AppHost.Screen is "SeeAtmPinNowActivity" or "DashboardActivity", TimeSpan.FromSeconds(30));
                // Lets the screen that just arrived finish its work before it is read or tapped.
                Device.Settle();
                if (AppHost.Screen == "SeeAtmPinNowActivity")
                    AppHost.Click("knowAtmPinButton");
                Assert.Equal("DashboardActivity", AppHost.Screen);
            }
        }

        /// <summary>
        /// The typed phone "51234568" is the local part; the backend knows it as "00971551234568",
        /// the number used for its OTP and for the final sign-in.
        /// </summary>
        [Fact]
        public void Signing_up_with_an_issued_card_creates_the_account_and_leads_back_to_sign_in()
        {
            AppHost.Launch();
            AppHost.Click("signupButton");
            Continue("SelectCardTypeActivity");
            // Second card type; the screen asserted next shows it asks for an issued card's
            // number.
            Pick("recyclerView", 1);
            Assert.Equal("CardNumberV2Activity", AppHost.Screen);
            Type("EditText", "4567890155552222");
            Continue("CardSecurityCodeActivity");
            Type("EditText", "159");
            Continue("PhoneNumberActivity");
            Type("EditText", "51234568");
            Continue("OTPCodeActivity");
            // The backend hands out the one-time code it last sent to that number, as the SMS
            // would.
            Type("EditText", BackendHost.LastOtp("00971551234568"));
            Continue("NewPasswordActivity");
            Type("password_edit_text", "rohan2024");
            Continue("TermsAndConditionsActivity");
            Continue("IdPhotoFrontActivity");
            // TakePicture handles the options sheet where the step shows one, then presses the
            // shutter.
            TakePicture("CameraXFrontActivity");
            Continue("IdPhotoBackActivity");
            TakePicture("CameraXBackActivity");
            Assert.Equal("CheckUserDataActivity", AppHost.Screen);
            Assert.Equal("Rohan Mehta", AppHost.Text("fullNameTextView"));
            Continue("SelfieActivity");
            Continue("CameraXSelfieActivity");
            AppHost.Click("TakePicture");
            Continue("CongratulationsActivity");
            Continue("EmailActivity");
            Type("emailEditText", "rohan.mehta@example.com");
            Continue("SecurityAlertSubscriptionActivity");
            AppHost.Click("subscribeButton");
            Answer("CTA_Subscribe");
            Assert.Equal("OnboardingActivity", AppHost.Screen);
            // Taps through the onboarding pages, however many there are, until the app leaves
            // them.
            while (AppHost.Screen == "OnboardingActivity")
                AppHost.Click("ContinueButton");
            Assert.Equal("IntroductivePageActivity", AppHost.Screen);

            // Signing in with the new number and password proves the account was created.
            AppHost.SignIn("00971551234568", "rohan2024");
            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        /// <summary>
        /// Uses the account-changing seed user and ends with its old password restored.
        /// </summary>
        [Fact]
        public void An_account_blocked_by_wrong_passwords_is_unblocked_from_forgot_password_with_the_card_and_its_ATM_PIN()
        {
            AppHost.Launch();
            // Five wrong passwords, each posted on the same sign-in page, since SignInPage only
            // taps Continue when that page is not already in front.
            for (var i = 0; i < 5; i++)
                SignInPage(Phone, "wrong@2024");
            // Even the right password now leaves the page in front, and its text must report the
            // block.
            Assert.Contains("blocked", SignInPage(Phone, Password));

            // Recovery starts from the sign-in page's link whose address contains this text.
            SignInLink("forgot-password");
            Assert.Equal("PhoneNumberActivity", AppHost.Screen);
            // Proving identity with the card and its ATM PIN both unblocks the account and sets a
            // new password.
            SetPasswordAfterProvingIdentity("unblocked2025");
        }

        [Fact]
        public void Changing_the_password_from_the_profile_takes_the_OTP_the_card_and_its_PIN_then_a_new_sign_in()
        {
            // Fresh install signed in as the account-changing user.
            SignIn(Phone, Password);
            Pick("MainMenu", 4);
            // The row is matched by the caption the settings helper returns, not by its position.
            AppHost.Pick("settings_recycler_view", ProfileSettingsHelpers.GetProfileSettingCaption(ProfileSettings.ChangePassword));
            Assert.Equal("PhoneNumberActivity", AppHost.Screen);
            SetPasswordAfterProvingIdentity("changed2025");
        }

        [Fact]
        public void Changing_the_mobile_number_takes_the_card_its_PIN_and_the_password_and_moves_the_sign_in_to_the_new_number()
        {
            const string newPhone = "00971502229999";
            SignIn(Phone, Password);
            Pick("MainMenu", 4);
            AppHost.Pick("settings_recycler_view", ProfileSettingsHelpers.GetProfileSettingCaption(ProfileSettings.ChangeMobileNumber));
            Assert.Equal("SelectCardTypeActivity", AppHost.Screen);
            // First card type; the card number is typed on the screen that follows, which the test
            // does not assert.
            Pick("recyclerView", 0);
            Type("EditText", Card);
            Continue("CardSecurityCodeActivity");
            Type("EditText", Cvv);
            Continue("EnterAtmPinActivity");
            Type("EditText", Pin);
            Continue("OldPasswordActivity");
            // A wrong old password raises a dialog, and Try again keeps the user on the same
            // screen.
            Type("page_old_password__password_edittext", "not-my-password1");
            AppHost.Click("ContinueButton");
            Answer("CTA_TryAgain");
            Assert.Equal("OldPasswordActivity", AppHost.Screen);
            Type("page_old_password__password_edittext", Password);
            Continue("PhoneNumberActivity");
            // The field takes the number without its first six characters: "00971502229999"[6..]
            // is "02229999".
            Type("EditText", newPhone[6..]);
            Continue("OTPCodeActivity");
            Type("EditText", BackendHost.LastOtp(newPhone));
            Continue("CongratulationsActivity");
            Continue("IntroductivePageActivity");

            // The password is unchanged, so only the number has moved.
            AppHost.SignIn(newPhone, Password);
            Assert.Equal("DashboardActivity", AppHost.Screen);
            // Puts the original number back so the other tests can still sign in with Phone.
            Container.Current.Resolve<IUsersService>().UpdatePhoneNumberAsync(Phone, CancellationToken.None).Wait();
        }

        [Fact]
        public void An_expired_Emirates_ID_is_updated_with_photos_and_a_selfie_when_the_ATM_PIN_is_asked_for()
        {
            // A seed user whose ID is expired, so asking for the ATM PIN first sends them through
            // the ID update.
            SignIn("00971505556677", "alain@2024");
            Pick("MainMenu", 4);
            AppHost.Pick("settings_recycler_view", ProfileSettingsHelpers.GetProfileSettingCaption(ProfileSettings.AtmPin));
            Assert.Equal("PrepareSignUpActivity", AppHost.Screen);
            Continue("IdPhotoFrontActivity");
            TakePicture("CameraXFrontActivity");
            Continue("IdPhotoBackActivity");
            TakePicture("CameraXBackActivity");
            Assert.Equal("CheckUserDataActivity", AppHost.Screen);
            Continue("SelfieActivity");
            Continue("CameraXSelfieActivity");
            AppHost.Click("TakePicture");
            Continue("PinRevealRequirementsActivity");
            // The cached profile must now report the ID as valid.
            Assert.Equal("Valid", Container.Current.Resolve<IUsersService>().GetUserProfileFromCacheAsync(CancellationToken.None).Result.EmiratesIdStatus);
        }

        [Fact]
        public void A_password_reset_the_bank_asks_for_is_done_at_sign_in_before_the_dashboard()
        {
            // This seed user is asked for a new password straight after sign-in, before the
            // dashboard.
            AppHost.Launch();
            AppHost.SignIn("00971504445566", "ajman@2024");
            Assert.Equal("NewPasswordActivity", AppHost.Screen);
            Type("password_edit_text", "omar2025");
            Continue("CongratulationsActivity");
            Continue("DashboardActivity");

            // A second fresh install has a new data folder, so this sign-in proves the backend
            // holds the new password, not the phone.
            AppHost.Launch();
            AppHost.SignIn("00971504445566", "omar2025");
            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        [Fact]
        public void A_deep_link_waits_for_the_sign_in_when_signed_out_and_opens_its_screen_at_once_when_signed_in()
        {
            AppHost.Launch();
            // A new install is a new process: nobody is signed in.
            NavigationServiceParameters.IsUserLoggedIn = false;
            // Signed out, the link only brings up the introductive page; the target screen opens
            // once sign-in completes.
            OpenLink("https://deeplink.example/spendpolicies");
            Assert.Equal("IntroductivePageActivity", AppHost.Screen);
            AppHost.SignIn(BackendHost.Phone, BackendHost.Password);
            Assert.Equal("OnlinePurchaseLimitsActivity", AppHost.Screen);

            // Signed in, a link opens its screen at once.
            OpenLink("https://deeplink.example/billpayments");
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);
        }

        [Fact]
        public void A_wrong_password_on_the_sign_in_page_shows_the_error_and_stays_there()
        {
            AppHost.Launch();
            // The page stays in front, and its HTML carries the error.
            Assert.Contains("wrong", SignInPage(BackendHost.Phone, "not-the-password1"));
            Assert.Equal("LoginActivity", AppHost.Screen);
            // The second post goes to the same page; null means the page was left, so the sign-in
            // worked.
            Assert.Null(SignInPage(BackendHost.Phone, BackendHost.Password));
        }

        [Fact]
        public void Another_phone_is_bound_to_the_account_only_after_the_right_OTP()
        {
            AppHost.SignedIn();
            // The tests' own device id, read back so the finally block can bind the account to it
            // again.
            var phone = File.ReadAllText(Path.Combine(Device.DataDirectory, "android_id"));
            try
            {
                AppHost.Launch();
                // Written after Launch, which wrote the tests' id, so this sign-in comes from a
                // phone the account is not bound to.
                File.WriteAllText(Path.Combine(Device.DataDirectory, "android_id"), "another-phone-01");
                AppHost.SignIn(BackendHost.Phone, BackendHost.Password);
                // An unknown phone must pass an OTP before it is bound.
                Assert.Equal("OTPCodeActivity", AppHost.Screen);
                Type("EditText", "000000");
                AppHost.Click("ContinueButton");
                // A wrong code keeps the OTP screen and shows the localized error under the field.
                Assert.Equal(LocalizationHelpers.GetString("IncorrectOtpSmsCode"), AppHost.Text("NumberErrorTextView"));
                Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
                AppHost.Click("ContinueButton");
                // Either screen counts as signed in, since the ATM PIN prompt may come before the
                // dashboard.
                Assert.Contains(AppHost.Screen, new[] { "SeeAtmPinNowActivity", "DashboardActivity" });
            }
            finally
            {
                // The account goes back to the tests' phone.
                Container.Current.Resolve<BelteZo.Core.Services.UserDeviceService.IUserDeviceService>().SaveUniqueDeviceId(phone, CancellationToken.None, true).Wait();
            }
        }

        [Fact]
        public void A_wrong_ATM_PIN_tried_again_ends_the_app_unblock_and_three_end_it_on_the_max_attempts_screen()
        {
            // A seed user with its own card, kept for counting wrong ATM PINs.
            const string phone = "00971503334455";
            AppHost.Launch();
            SignInLink("forgot-password");
            ProveToAtmPin(phone, "4567890188884444", "357");
            Type("EditText", "0000");
            AppHost.Click("ContinueButton");
            // After the first wrong PIN, Try again ends the app's unblock flow entirely.
            Answer("CTA_TryAgain");
            // No activity is left in front, and the device describes that as "(no screen)".
            Assert.Null(AppHost.Screen);
            Assert.Equal("(no screen)", Device.Describe());

            // Restart on the same data; the backend still counts the earlier wrong PIN.
            Relaunch();
            SignInLink("forgot-password");
            ProveToAtmPin(phone, "4567890188884444", "357");
            Type("EditText", "0000");
            AppHost.Click("ContinueButton");
            // The second wrong PIN gets an Ok dialog and stays on the PIN step.
            Answer("CTA_Ok");
            Assert.Equal("EnterAtmPinActivity", AppHost.Screen);

            Type("EditText", "0000");
            // The third wrong PIN leads to the max attempts screen, whose close button returns to
            // the introductive page.
            Continue("AppUnblockMaxAttemptsActivity");
            AppHost.Click("close_button");
            Assert.Equal("IntroductivePageActivity", AppHost.Screen);
        }

        [Fact]
        public void A_push_from_the_bank_is_shown_as_a_notification_and_one_from_EvvaDor_is_left_to_EvvaDor()
        {
            AppHost.SignedIn();
            // Counts are compared to this number, so notifications from earlier steps do not
            // matter.
            var before = Device.Notifications.Count;
            // A payload carrying the evvador_push key must add no notification of the app's own.
            Push(("evvador_push", "true"), ("gcm.notification.title", "Offer"));
            Assert.Equal(before, Device.Notifications.Count);

            // A plain title and body payload adds exactly one notification.
            Push(("gcm.notification.title", "Salary credited"), ("gcm.notification.body", "AED 3,000.00 is on your card"));
            Assert.Equal(before + 1, Device.Notifications.Count);
        }

        private static void Continue(string next)
        {
            // Click already settles the app, so the screen read next is the one the tap led to.
            AppHost.Click("ContinueButton");
            Assert.Equal(next, AppHost.Screen);
        }

        /// <summary>Types into a field; the Continue that follows waits for the app.</summary>
        private static void Type(string id, string text) => Device.Type((EditText)AppHost.Find(id), text, clear: true);

        /// <summary>Taps item <paramref name="n"/> of a list.</summary>
        private static void Pick(string list, int n)
        {
            // Taps by position, for lists whose rows are not matched by their text.
            Device.Click(((ViewGroup)AppHost.Find(list)).GetChildAt(n));
            Device.Settle();
        }

        /// <summary>Taps the button of the shown dialog whose text is the string <paramref name="key"/>.</summary>
        private static void Answer(string key)
        {
            // The button text is looked up in the current language, so the same key works in any
            // language; Single fails if no button or more than one matches.
            var text = LocalizationHelpers.GetString(key);
            // Tapped through Device, the same way as every other tap in these tests.
            Device.Click(Device.VisibleViews().OfType<Button>().Single(b => b.Text == text));
            Device.Settle();
        }

        /// <summary>Continue on an ID photo step: the options sheet ("take photo") where there is one, the camera's shutter.</summary>
        private static void TakePicture(string camera)
        {
            // Some ID photo steps go straight to the camera; others first show an options sheet.
            AppHost.Click("ContinueButton");
            var option = LocalizationHelpers.GetString("CTA_TakePhoto");
            // When the camera is not yet in front, the "take photo" option of the sheet is tapped.
            if (AppHost.Screen != camera)
            {
                Device.Click(Device.VisibleViews().OfType<TextView>().First(t => t.Text == option));
                Device.Settle();
            }

            // Either way the named camera must now be in front before the shutter is pressed.
            Assert.Equal(camera, AppHost.Screen);
            AppHost.Click("TakePicture");
        }

        /// <summary>On the introductive page: Login, then the sign-in form posted; the page's text after it (its error when it stays).</summary>
        private static string SignInPage(string phone, string password)
        {
            // Only taps Continue from the introductive page, so repeated calls post the same
            // sign-in page again.
            if (AppHost.Screen != "LoginActivity")
                AppHost.Click("ContinueButton");
            var web = Device.VisibleViews().OfType<WebView>().Single();
            var form = web.Forms.Single();
            form.Set("username", phone).Set("password", password);
            Device.Run(() => form.Submit());
            Device.Settle();
            // Null tells the caller the page was left; otherwise the HTML carries any error
            // message.
            return AppHost.Screen == "LoginActivity" ? web.Html : null;
        }

        /// <summary>Follows a link of the sign-in page.</summary>
        private static void SignInLink(string id)
        {
            // As in SignInPage, Continue is only tapped when the sign-in page is not already in
            // front.
            if (AppHost.Screen != "LoginActivity")
                AppHost.Click("ContinueButton");
            var web = Device.VisibleViews().OfType<WebView>().Single();
            // Exactly one link must contain the id; the navigation runs through Device.Run, like
            // every other action on the page.
            Device.Run(() => web.Navigate(web.Links.Single(l => l.Href.Contains(id)).Href));
            Device.Settle();
        }

        /// <summary>A fresh install signed in as the account-changing user: the dashboard.</summary>
        private static void SignIn(string phone, string password)
        {
            // A fresh install each time, so no earlier session or device state carries over.
            AppHost.Launch();
            AppHost.SignIn(phone, password);
            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        /// <summary>Signs in with the new password (the proof it was set), then puts the old one back for the other tests.</summary>
        /// <summary>From the phone number step of a recovery: the phone, its one-time password, the card and its CVV, up to the ATM PIN step.</summary>
        private static void ProveToAtmPin(string phone, string card, string cvv)
        {
            // The phone field drops the first six characters, as in the mobile number change.
            Type("EditText", phone[6..]);
            Continue("OTPCodeActivity");
            Type("EditText", BackendHost.LastOtp(phone));
            Continue("CardNumberV2Activity");
            Type("EditText", card);
            Continue("CardSecurityCodeActivity");
            Type("EditText", cvv);
            Continue("EnterAtmPinActivity");
        }

        /// <summary>From the phone number step: proves the tests' user, sets <paramref name="newPassword"/>, signs in with it and restores the password.</summary>
        private static void SetPasswordAfterProvingIdentity(string newPassword)
        {
            // Card, CVV and ATM PIN of the account-changing user prove who is recovering.
            ProveToAtmPin(Phone, Card, Cvv);
            Type("EditText", Pin);
            Continue("NewPasswordActivity");
            Type("password_edit_text", newPassword);
            Continue("CongratulationsActivity");
            Continue("IntroductivePageActivity");

            AppHost.SignIn(Phone, newPassword);
            Assert.Equal("DashboardActivity", AppHost.Screen);
            // Restores the original password through the users service of the session just signed
            // in, so the other tests still use Password.
            Container.Current.Resolve<IUsersService>().UpdatePasswordAsync(Password, CancellationToken.None).Wait();
        }

        /// <summary>Starts a deep link on the app, as a browser or another app does.</summary>
        private static void OpenLink(string url)
        {
            // Starting an activity from the application context on Android needs the NewTask flag.
            Device.Run(() => Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddFlags(ActivityFlags.NewTask)));
            Device.Settle();
        }

        /// <summary>Delivers a push to the app's messaging service, as Play services do.</summary>
        private static void Push(params (string Key, string Value)[] data)
        {
            // An explicit intent to the app's messaging service with the messaging event action;
            // each pair becomes an extra of the push data.
            var intent = new Intent(Android.App.Application.Context, typeof(BelteZo.Droid.C3FirebaseMessagingService)).SetAction("com.google.firebase.MESSAGING_EVENT");
            foreach (var (key, value) in data)
                intent.PutExtra(key, value);
            Device.Run(() => Android.App.Application.Context.StartService(intent));
            Device.Settle();
        }

        /// <summary>Starts the app again on the same phone and data (the app's process ended).</summary>
        private static void Relaunch()
        {
            // Reset clears the device, so the folder is kept and set again: stored sign-in,
            // language and device id survive as after a restart, unlike Launch, which makes a new
            // folder.
            var data = Device.DataDirectory;
            Device.Reset();
            Device.DataDirectory = data;
            // Application and launcher are started the same way as in Launch, but no language is
            // chosen, since the stored choice is used.
            Device.StartApplication<BelteZo.Droid.Application>();
            Device.Launch(Device.LauncherActivity);
            Device.Settle();
        }
    }
}
