/*
 * These tests drive the running app through Device and the AppHost screen helpers. Each outcome is
 * checked twice: in the views, and through the app's own services resolved from Container.Current,
 * such as users, subscriptions, money transfer and rating. Some tests start from AppHost.SignedIn,
 * others from SignInTo, which relaunches the app and signs in as another seed user through the
 * login web form. Screens are compared by their activity class names as AppHost.Screen reports
 * them. Tests that change shared state, such as culture, navigation parameters or a blocked card,
 * restore it in finally blocks. Helpers at the end return to the dashboard, tap profile rows by
 * localized caption, and skip settling on video screens.
 */
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>
    /// The dashboard and its cards, transactions and statements, the profile, subscriptions, PIN
    /// reveal, referral invite, in-app rating and card renewal; then the rules they rest on (PIN
    /// lock-out, blocked card, renewal card check).
    /// </summary>
    public class AccountJobsTests
    {
        // The seed user's card (stubs/Backend/seed.json) and the seed users made for these tests.
        private const string CardNumber = "4567890123456789";
        private const string CardCvv = "321";
        private const string CardPin = "1357";
        private static readonly (string Phone, string Password) Sara = ("00971501234570", "sharjah@2024");     // security SMS awareness
        private static readonly (string Phone, string Password) Joseph = ("00971501234571", "ajman@2024");    // salary alert to security SMS migration
        private static readonly (string Phone, string Password) Priya = ("00971501234572", "fujairah@2024");  // expiring card, ID being checked
        /// <summary>
        /// This card is typed in the lock-out test. The old card number is refused during renewal,
        /// while the new card's number and CVV activate it, and its PIN is what the reveal shows
        /// afterwards.
        /// </summary>
        private const string SaraCard = "4567890133334444";
        private const string PriyaOldCard = "4567890177778888";
        private const string PriyaNewCard = "4567890188889999";
        private const string PriyaNewCardCvv = "208";
        private const string PriyaNewCardPin = "6150";

        [Fact]
        public void Dashboard_shows_the_latest_transaction_and_quick_actions_and_its_tips_and_cards_open_their_screens()
        {
            AppHost.SignedIn();

            // Expected values are read through the app's services with .Result, so the assertions
            // follow the seed data instead of hard-coding it. The dashboard must show the first
            // latest transaction's merchant.
            var latest = Users.GetLatestCardTransactionsAsync(true, CancellationToken.None).Result;
            Assert.Equal(latest[0].MerchantName, AppHost.Text("transactionMerchantName"));
            var quickActions = Container.Current.Resolve<BelteZo.Core.Services.MiddleNav.IQuickActionsService>().GetDashboardSectionsAsync(CancellationToken.None, true).Result.QuickActionResponse.QuickActions;
            // Device.Views walks every view under the feature list. Keeping only the description
            // text views gives the captions in view order, which must equal the service's quick
            // actions in order.
            Assert.Equal(quickActions.Select(q => q.Description), Device.Views(AppHost.Find("rcvFeature")).Where(v => IdOf(v) == "quickActionDescriptionTextView").Select(v => ((TextView)v).Text));

            // The tip on securing the card (the fourth page) leads to the subscriptions.
            var tips = (AndroidX.ViewPager.Widget.ViewPager)AppHost.Find("tipsViewPager");
            // A ViewPager keeps only pages near the current one as children, so it moves to index
            // 3 on the UI thread and settles before the pages are searched.
            Device.Run(() => tips.CurrentItem = 3);
            Device.Settle();
            // The page is picked by its localized title among the pager's children, not by child
            // position.
            var tip = Enumerable.Range(0, tips.ChildCount).Select(tips.GetChildAt).First(page => Device.Texts(page).Contains(LocalizationHelpers.GetString("Tip4_Title")));
            Device.Click(Device.Find("parentLinearLayout", tip));
            Device.Settle();
            Assert.Equal("SubscriptionsActivity", AppHost.Screen);
            BackToDashboard();

            // The cards whose flows the other tests here do not start from the dashboard (the view a
            // tap lands on in its container) open their screens; null: any screen of another flow.
            var cards = new (string Container, string Tap, string Screen)[]
            {
                ("contactUsCardContainer", "contactHelpContainer", "ContactUsActivity"),
                ("rechargeCardContainer", "rechargeMyNumberLinearLayout", "MobileRechargeMainActivity"),
                ("billPaymentsCardContainer", "bill_payment_root_layout", "BillPaymentsMainActivity"),
                ("moneyTransferRatesCardContainer", "sendnow_button", "MoneyTransferMainActivity"),
                ("billPaymentsCardContainer", "nol_card_root_layout", null),
                ("directTransferCardContainer", "main_layout", null),
                ("salaryAdvanceCardContainer", "rootLayout", null),
                ("iloeCardContainerFrameLayout", "mainLayout", null),
                ("quickActionsCardContainer", "quickActionDescriptionTextView", null),
            };
            foreach (var (container, tap, screen) in cards)
            {
                // Device.Find returns null for an absent view. The throw names both the view and
                // its container, so a missing card is easy to identify.
                var view = Device.Find(tap, AppHost.Find(container)) ?? throw new InvalidOperationException($"no #{tap} in #{container}");
                Device.Click(tap == "quickActionDescriptionTextView" ? (View)view.Parent : view);
                // The dashboard must be left within ten seconds. If it is not, the message names
                // the tap that opened nothing.
                Assert.True(Device.WaitFor(() => AppHost.Screen != "DashboardActivity", TimeSpan.FromSeconds(10)), $"#{tap} opened nothing");
                SettleUnlessVideo();
                // For rows with a null screen this compares the screen with itself, so only
                // leaving the dashboard is checked for them.
                Assert.Equal(screen ?? AppHost.Screen, AppHost.Screen);
                BackToDashboard();
            }
        }

        [Fact]
        public void Dashboard_shows_the_last_transfers_and_repeats_one_from_its_card()
        {
            // This seed user has an expiring card and a transfer history, and sign-in must end on
            // the dashboard.
            SignInTo(Priya, "DashboardActivity");
            var history = Container.Current.Resolve<BelteZo.Core.Services.MoneyTransfer.IMoneyTransferService>()
                .GetHistoryAsync(true, new MoneyTransferGetHistoryRequest { PageNumber = 1, PageSize = 10 }, CancellationToken.None).Result;
            Assert.Equal(history[0].BeneficiaryFullName, Device.Find<TextView>("beneficiaryFullNameTextView", AppHost.Find("recentTransferCardContainer")).Text);

            var repeat = AppHost.Find("repeatTransfersContainerFrameLayout");
            // The repeat card must offer the same most recent beneficiary that the recent transfer
            // card shows.
            Assert.Equal(history[0].BeneficiaryFullName, Device.Find<TextView>("nameTextView", repeat).Text);
            var before = AppHost.Balance();
            Device.Click(Device.Find("continueButton", repeat));
            Device.Settle();
            Assert.Equal("MoneyTransferSummaryActivity", AppHost.Screen);
            // AppHost.Item picks the summary row labelled Total, and AppHost.Amount reads its
            // value as a number. With a balance of 1,000.00 and a total of 250.00, the balance
            // afterwards must be 750.00.
            var total = AppHost.Amount(Device.Find<TextView>("valueTextView", AppHost.Item("activityMoneyTransferSummary_TransferDetailsRecyclerView", "Total")).Text);
            AppHost.Click("ContinueButton");
            Assert.Equal("MoneyTransferInfoActivity", AppHost.Screen);
            Assert.Equal(before - total, AppHost.Balance());
        }

        [Fact]
        public void Transactions_list_the_card_history_and_a_soft_copy_statement_is_bought_with_its_fee()
        {
            AppHost.SignedIn();
            AppHost.Click("viewAllTransactionButton");
            Assert.Equal("TransactionsActivity", AppHost.Screen);
            // Page 1 of the card transactions must match the list's merchant captions exactly, in
            // the same order.
            var history = Users.GetCardTransactionsAsync(1, CancellationToken.None).Result.Select(t => t.MerchantName).ToList();
            Assert.Equal(history, Device.Views(AppHost.Find("transactions_recycler_view")).Where(v => IdOf(v) == "transactionMerchantName").Select(v => ((TextView)v).Text));

            var balance = AppHost.Balance();
            AppHost.Click("transactions_statements_container");
            Assert.Equal("StatementsActivity", AppHost.Screen);
            AppHost.Click("statements_soft_copy_container");
            Assert.Equal("SoftCopyActivity", AppHost.Screen);
            // A new address on every run: a 5-character prefix plus the first 8 hex digits of a
            // new Guid, cut to 13 characters. This lets LastEmail find the mail sent in this run.
            var email = $"amal.{Guid.NewGuid():N}".Substring(0, 13) + "@example.com";
            AppHost.Type("soft_copy_email_edit_text", email);
            AppHost.Click("ContinueButton");
            // android:id/button1 is the positive button of the alert dialog that confirms the
            // purchase.
            AppHost.Click("android:id/button1");
            Assert.Equal("StatementPurchasedActivity", AppHost.Screen);
            Assert.NotNull(BackendHost.LastEmail(email));

            var fee = NavigationServiceParameters.SoftCopyStatementFee;
            // The fee is charged with VAT added. A fee of 10 with a VatPercentage of 5 takes 10 ×
            // 1.05 = 10.50 off the balance.
            Assert.Equal(balance - fee.Fee.Amount * (1 + fee.VatPercentage / 100m), AppHost.Balance());
        }

        [Fact]
        public void Profile_updates_the_email_opens_contact_us_and_the_card_screens()
        {
            AppHost.SignedIn();
            AppHost.Click("ivProfileImage");
            Assert.Equal(LocalizationHelpers.GetString("EmiratesId_Valid"), AppHost.Text("valid_title_text_view"));
            Assert.Null(Device.Find("invalid_title_text_view"));

            var email = $"amal.{Guid.NewGuid():N}".Substring(0, 13) + "@example.com";
            Setting("Profile_UpdateEmailAddress");
            Assert.Equal("EmailActivity", AppHost.Screen);
            AppHost.Type("emailEditText", email);
            AppHost.Click("ContinueButton");
            Assert.Equal("ProfileActivity", AppHost.Screen);
            Assert.Equal(email, AppHost.Text("email_text_view"));
            // The new address is checked both on screen and in the profile the service returns for
            // the signed-in phone number.
            Assert.Equal(email, Users.GetUserProfileByPhoneNumberAsync(BackendHost.Phone, CancellationToken.None).Result.Email);

            Setting("Profile_ContactUs");
            Assert.Equal("ContactUsActivity", AppHost.Screen);
            AppHost.Click("contactUsLinearLayout");
            // Device.ExternalIntents records intents sent outside the app. The data of the last
            // one must contain the expected package name.
            Assert.Contains("com.whatsapp", Device.ExternalIntents.Last().Data?.ToString());
            // Back returns to the profile, and settling makes sure its settings list is in front
            // for the next Setting call.
            Device.Back();
            Device.Settle();

            Setting("Profile_BlockUnblockCard");
            Assert.Equal("BlockCardActivity", AppHost.Screen);
            AppHost.Click("btn_request_new_card");
            Assert.Equal("RequestCardActivity", AppHost.Screen);
        }

        [Fact]
        public void Select_language_from_the_profile_downloads_its_texts()
        {
            AppHost.SignedIn();
            AppHost.Click("ivProfileImage");
            // Changing the language replaces process-wide localization state. The culture and both
            // resource tables are saved here and restored in finally, so later tests keep their
            // original texts.
            var (culture, strings, errors) = (LocalizationHelpers.CurrentCulture, LocalizationHelpers.StringResources, LocalizationHelpers.ErrorResources);
            try
            {
                Setting("ML_ChangeLanguage");
                Assert.Equal("SelectLanguageActivity", AppHost.Screen);
                PickLanguage("Arabic");
                AppHost.Click("ContinueButton");

                Assert.Equal("ProfileActivity", AppHost.Screen);
                Assert.Equal("ar", LocalizationHelpers.CurrentCulture);
                // An Arabic caption shows that the downloaded texts were loaded, not only that the
                // culture code changed.
                Assert.Equal("اللغة", LocalizationHelpers.GetString("ML_Language"));
            }
            finally
            {
                (LocalizationHelpers.CurrentCulture, LocalizationHelpers.StringResources, LocalizationHelpers.ErrorResources) = (culture, strings, errors);
            }
        }

        [Fact]
        public void Security_sms_card_subscribes_and_the_subscriptions_list_unsubscribes()
        {
            AppHost.SignedIn();
            // Security SMS must start inactive. The test unsubscribes at the end, which leaves it
            // inactive again so that it can run again.
            Assert.False(SecuritySms().IsActive);

            Device.Click(Device.Find("subscribeButton", AppHost.Find("smsServicesCardContainer")));
            Device.Settle();
            Assert.Equal("SubscriptionDetailsActivity", AppHost.Screen);
            AppHost.Click("login_Button");
            AppHost.Click("android:id/button1");
            Assert.True(SecuritySms().IsActive);

            BackToDashboard();
            // Once the user has subscribed, the SMS services card on the dashboard no longer
            // offers a subscribe button.
            Assert.Null(Device.Find("subscribeButton", AppHost.Find("smsServicesCardContainer")));

            AppHost.Click("ivProfileImage");
            Setting("Profile_ManageSubscriptions");
            Assert.Equal("SubscriptionsActivity", AppHost.Screen);
            // The row is found by the subscription title held by the bank. It must show the active
            // label and no subscribe label.
            var row = AppHost.Item("subscriptionsRecyclerView", SecuritySms().Title);
            Assert.Contains(LocalizationHelpers.GetString("Subscription_Active"), Device.Texts(row));
            Assert.DoesNotContain(LocalizationHelpers.GetString("CTA_Subscribe"), Device.Texts(row));
            Device.Click(row);
            Device.Settle();
            Assert.Equal("SubscriptionDetailsActivity", AppHost.Screen);
            AppHost.Click("unsubscribe_Button");
            AppHost.Click("android:id/button1");
            Assert.False(SecuritySms().IsActive);
        }

        [Fact]
        public void A_user_the_campaign_targets_sees_the_awareness_video_at_sign_in_and_activates_security_sms()
        {
            // Sign-in may end on the awareness video or on the dashboard, and this user must get
            // the video.
            SignInTo(Sara, "SecuritySMSAwarenessActivity", "DashboardActivity");
            Assert.Equal("SecuritySMSAwarenessActivity", AppHost.Screen);
            Assert.Equal(SecuritySms().Title, AppHost.Text("titleTextView"));

            Device.Click(AppHost.Find("activateButton"));
            // The confirmation dialog may appear late, so the test waits up to ten seconds for any
            // dialog before pressing its positive button.
            Device.WaitFor(() => Device.Dialogs.Count > 0, TimeSpan.FromSeconds(10));
            AppHost.Click("android:id/button1");
            // A successful activation ends on this status screen, and its Continue returns to the
            // dashboard.
            Assert.Equal("ILOEPaymentStatusActivity", AppHost.Screen);
            Assert.True(SecuritySms().IsActive);
            AppHost.Click("ContinueButton");
            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        [Fact]
        public void A_salary_alert_user_is_moved_to_security_sms_through_the_migration_video()
        {
            SignInTo(Joseph, "SecuritySMSMigrationVideoActivity", "DashboardActivity");
            Assert.Equal("SecuritySMSMigrationVideoActivity", AppHost.Screen);

            // "No thanks" asks again on the confirmation screen, whose "upgrade now" subscribes.
            Device.Click(AppHost.Find("doItLaterButton"));
            // The video screens never settle, so the test waits for the confirmation screen by
            // name and only settles once it is in front.
            Assert.True(Device.WaitFor(() => AppHost.Screen == "SecuritySMSMigrationConfirmationActivity", TimeSpan.FromSeconds(10)));
            Device.Settle();
            AppHost.Click("upgradeNowButton");
            AppHost.Click("android:id/button1");
            Assert.Equal("ILOEPaymentStatusActivity", AppHost.Screen);
            Assert.True(SecuritySms().IsActive);
        }

        [Fact]
        public void Pin_reveal_shows_the_pin_after_the_card_number_and_security_code()
        {
            AppHost.SignedIn();
            AppHost.Click("llAtmPinRootLayout");
            Assert.Equal("PinRevealRequirementsActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("CardNumberV2Activity", AppHost.Screen);
            // PIN reveal asks first for the card number and then for the security code. Each step
            // is its own screen, using the same EditText id and ContinueButton.
            AppHost.Type("EditText", CardNumber);
            AppHost.Click("ContinueButton");
            Assert.Equal("CardSecurityCodeActivity", AppHost.Screen);
            AppHost.Type("EditText", CardCvv);
            AppHost.Click("ContinueButton");
            Assert.Equal("PinNumberActivity", AppHost.Screen);

            AppHost.Click("showAgainButton");
            // The PIN is shown with a space between its digits, so 1234 would appear as "1 2 3 4".
            Assert.Equal(string.Join(" ", CardPin.ToCharArray()), AppHost.Text("pinValueTextView"));
            AppHost.Click("pinNumberCloseButton");
            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        [Fact]
        public void Referral_invite_shares_the_users_referral_code()
        {
            AppHost.SignedIn();
            Device.Click(Device.Find("rootLayout", AppHost.Find("referralProgramCardContainer")));
            Device.Settle();
            Assert.Equal("ReferralProgramInviteActivity", AppHost.Screen);

            // Share writes what is shared to the console. Console.Out is swapped for a
            // StringWriter around the tap, and finally restores it even if the click throws.
            var shared = new StringWriter();
            var console = Console.Out;
            Console.SetOut(shared);
            try
            {
                AppHost.Click("invite_button");
            }
            finally
            {
                Console.SetOut(console);
            }

            var code = Users.GenerateReferralCodeAsync(CancellationToken.None).Result;
            Assert.Contains("[share] ", shared.ToString());
            // The shared text must hold the referral code in upper case. This relies on generating
            // the code again after the share returning the same code.
            Assert.Contains(code.ToUpperInvariant(), shared.ToString());
        }

        [Fact]
        public void In_app_rating_after_a_salary_advance_posts_the_rating_and_goes_home()
        {
            SignInTo(Priya, "DashboardActivity");
            var rating = Container.Current.Resolve<IInAppRatingService>();
            // Before the flow the rating service allows an in-app rating. After the rating is
            // posted it must allow only the store prompt.
            Assert.True(rating.GetShowRatingAsync(CancellationToken.None).Result.CanShowInApp);

            // As the salary advance congratulations screen does when the bank asks for a rating.
            NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.SalaryAdvanceFlow;
            // InAppRatingFlow is static navigation state, so finally resets it to Unknown to keep
            // it from reaching other tests.
            try
            {
                // Navigation runs on the UI thread through Device.Run, and then the app is settled
                // before the screen is checked.
                Device.Run(() => Container.Current.Resolve<BelteZo.Base.ViewServices.Navigation.INavigationService>()
                    .NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "InAppRating", BelteZo.Base.ViewServices.Navigation.NavigationLink.Root));
                Device.Settle();
                Assert.Equal("InAppRatingActivity", AppHost.Screen);
                AppHost.Click("greenRatingButton");
                AppHost.Type("commentsEditText", "Quick and clear");
                AppHost.Click("ContinueButton");
                AppHost.Click("android:id/button1");
                Assert.Equal("DashboardActivity", AppHost.Screen);
            }
            finally
            {
                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;
            }

            var asked = rating.GetShowRatingAsync(CancellationToken.None).Result;
            Assert.False(asked.CanShowInApp);
            Assert.True(asked.CanShowStore);
        }

        [Fact]
        public void An_expiring_card_is_replaced_by_activating_the_new_card_refusing_the_old_number()
        {
            SignInTo(Priya, "DashboardActivity");
            var balance = AppHost.Balance();
            AppHost.Click("expiringCardRenewalMainLayout");
            Assert.Equal("CardRenewalFAQActivity", AppHost.Screen);
            Assert.False(string.IsNullOrEmpty(AppHost.Text("estimatedDeliveryDescriptionTextView")));
            AppHost.Click("activateCardCTAButton");
            Assert.Equal("CardNumberV2Activity", AppHost.Screen);

            AppHost.Type("EditText", PriyaOldCard);
            AppHost.Click("ContinueButton");
            // The old card number raises exactly one dialog and stays on the card number screen.
            // button1 dismisses the dialog so that the new number can be typed.
            Assert.Single(Device.Dialogs);
            AppHost.Click("android:id/button1");
            Assert.Equal("CardNumberV2Activity", AppHost.Screen);

            AppHost.Type("EditText", PriyaNewCard);
            AppHost.Click("ContinueButton");
            Assert.Equal("CardSecurityCodeActivity", AppHost.Screen);
            AppHost.Type("EditText", PriyaNewCardCvv);
            AppHost.Click("ContinueButton");
            Assert.Equal("ProcessingNewCardActivationActivity", AppHost.Screen);
            // Activation passes through a processing screen, so the test waits up to twenty
            // seconds for the congratulations screen before settling.
            Assert.True(Device.WaitFor(() => AppHost.Screen == "CongratulationsActivity", TimeSpan.FromSeconds(20)));
            Device.Settle();

            // Activating the new card moves no money, so the balance must equal the one read
            // before renewal.
            Assert.Equal(balance, AppHost.Balance());

            // The new card's PIN is shown next.
            AppHost.Click("ContinueButton");
            Assert.Equal("PinNumberActivity", AppHost.Screen);
            AppHost.Click("showAgainButton");
            Assert.Equal(string.Join(" ", PriyaNewCardPin.ToCharArray()), AppHost.Text("pinValueTextView"));
            AppHost.Click("pinNumberCloseButton");
            Assert.Equal("DashboardActivity", AppHost.Screen);
            // After activation the dashboard no longer offers card renewal.
            Assert.Null(Device.Find("expiringCardRenewalMainLayout"));
        }

        [Fact]
        public void Pin_reveal_locks_after_three_wrong_security_codes_and_then_sends_to_try_again()
        {
            // This user may get the awareness video at sign-in. If so, the later option is taken
            // and the test waits for the dashboard, settling only once it is in front.
            SignInTo(Sara, "SecuritySMSAwarenessActivity", "DashboardActivity");
            if (AppHost.Screen == "SecuritySMSAwarenessActivity")
            {
                Device.Click(AppHost.Find("doItLaterButton"));
                Device.WaitFor(() => AppHost.Screen == "DashboardActivity", TimeSpan.FromSeconds(10));
                Device.Settle();
            }

            AppHost.Click("llAtmPinRootLayout");
            AppHost.Click("ContinueButton");
            AppHost.Type("EditText", SaraCard);
            AppHost.Click("ContinueButton");
            // Each wrong code keeps the security code screen, and only the third one raises the
            // lock dialog, so the dialog count runs 0, 0, then 1.
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                AppHost.Type("EditText", "000");
                AppHost.Click("ContinueButton");
                Assert.Equal("CardSecurityCodeActivity", AppHost.Screen);
                Assert.Equal(attempt == 3, Device.Dialogs.Count == 1);
            }

            // button2 is the dialog's negative button, which here leads to the try-again screen.
            AppHost.Click("android:id/button2");
            Assert.Equal("PinRevealTryAgainActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("DashboardActivity", AppHost.Screen);
            AppHost.Click("llAtmPinRootLayout");
            // The lock persists: starting PIN reveal again goes straight to the try-again screen.
            Assert.Equal("PinRevealTryAgainActivity", AppHost.Screen);
        }

        [Fact]
        public void Pin_reveal_for_an_id_still_being_checked_ends_on_congratulations()
        {
            SignInTo(Priya, "DashboardActivity");
            AppHost.Click("llAtmPinRootLayout");
            // For this user, whose ID is still being checked, PIN reveal skips every card step and
            // lands on congratulations.
            Assert.Equal("PinRevealCongratulationsActivity", AppHost.Screen);
        }

        [Fact]
        public void A_blocked_card_hides_the_balance_until_it_is_unblocked_with_a_one_time_password()
        {
            AppHost.SignedIn();
            AppHost.Click("ivProfileImage");
            Setting("Profile_BlockUnblockCard");
            AppHost.Click("ContinueButton");
            AppHost.Click("android:id/button1");
            // From here on the seed user's card is blocked. If any step fails, finally unblocks it
            // through the service so that other tests find an active card.
            try
            {
                Assert.Equal(CardStatuses.Blocked, Users.GetCardBalanceDetailsAsync(true, CancellationToken.None).Result.CardStatus);
                BackToDashboard();
                Assert.Null(Device.Find("mostRecentTransactionsRecyclerView"));
                Assert.Null(Device.Find("balanceAvailableCollapsedValueTextView"));
                Assert.Equal(LocalizationHelpers.GetString("BlockedBalance_BlockedCard"), AppHost.Text("balanceUnavailableCollapsedTitleTextView"));

                AppHost.Click("ivProfileImage");
                Setting("Profile_BlockUnblockCard");
                AppHost.Click("ContinueButton");
                Assert.Equal("OTPCodeActivity", AppHost.Screen);
                AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
                AppHost.Click("ContinueButton");
            }
            finally
            {
                // The status is read again from the service, and the card is unblocked only if the
                // one-time password path did not make it Active.
                if (Users.GetCardBalanceDetailsAsync(true, CancellationToken.None).Result.CardStatus != CardStatuses.Active)
                    Users.UnblockCardAsync(CancellationToken.None).Wait();
            }

            Assert.Equal("DashboardActivity", AppHost.Screen);
            // The balance text uses N2 in the current culture followed by AED. For example, 1234.5
            // reads "1,234.50 AED" where the group separator is a comma.
            Assert.Equal($"{AppHost.Balance():N2} AED", AppHost.Text("balanceAvailableCollapsedValueTextView"));
        }

        // ----- helpers -----

        private static IUsersService Users => Container.Current.Resolve<IUsersService>();

        /// <summary>The user's security SMS subscription (code "T") as the bank holds it.</summary>
        private static BelteZo.Models.Api.Subscriptions.Subscription SecuritySms() =>
            Container.Current.Resolve<ISubscriptionsService>().GetUserSubscriptionsAsync(CancellationToken.None).Result.First(s => s.Code == "T");

        /// <summary>
        /// Turns the view's numeric id into its resource name in the view's context, so views can
        /// be filtered by the names used in layouts.
        /// </summary>
        private static string IdOf(View view) => Device.IdName(view.Id, view.Context);

        /// <summary>Taps the profile setting row whose caption starts with the text of that key.</summary>
        private static void Setting(string captionKey)
        {
            // Only visible rows are searched, and First throws if none matches. StartsWith also
            // accepts a caption that adds text after the localized string.
            var label = Device.VisibleViews(AppHost.Find("settings_recycler_view")).OfType<TextView>().First(t => t.Text.StartsWith(LocalizationHelpers.GetString(captionKey)));
            // The click goes to the caption's parent row, and settling puts the next screen in
            // front before the caller checks it.
            Device.Click((View)label.Parent);
            Device.Settle();
        }

        private static void PickLanguage(string name)
        {
            var label = Device.VisibleViews(AppHost.Find("selectLanguageRecyclerView")).OfType<TextView>().First(t => t.Text.StartsWith(name));
            Device.Click((View)label.Parent);
            Device.Settle();
        }

        /// <summary>Home in the main menu, or back, until the dashboard is in front.</summary>
        private static void BackToDashboard()
        {
            // At most three steps are taken, and the assert below fails if the dashboard is still
            // not in front. When a main menu is shown, its first child is tapped.
            for (var i = 0; i < 3 && AppHost.Screen != "DashboardActivity"; i++)
            {
                var screen = AppHost.Screen;
                if (Device.Find("MainMenu") is ViewGroup menu)
                    Device.Click(menu.GetChildAt(0));
                else
                    Device.Back();
                // Waits for the screen to change before settling. A step that changes nothing
                // times out after five seconds and still counts toward the three.
                Device.WaitFor(() => AppHost.Screen != screen, TimeSpan.FromSeconds(5));
                SettleUnlessVideo();
            }

            Assert.Equal("DashboardActivity", AppHost.Screen);
        }

        /// <summary>Settles, except on a screen playing a video (it never lets the app settle).</summary>
        private static void SettleUnlessVideo()
        {
            // A screen is recognized as a video screen only by name: any class name containing
            // Video or Awareness is left unsettled.
            if (!AppHost.Screen.Contains("Video") && !AppHost.Screen.Contains("Awareness"))
                Device.Settle();
        }

        /// <summary>
        /// A fresh install signed in as another seed user; waits for one of the screens sign-in may
        /// end on (a looping video never lets the app settle).
        /// </summary>
        private static void SignInTo((string Phone, string Password) user, params string[] screens)
        {
            AppHost.Launch();
            AppHost.Click("ContinueButton");
            // Sign-in goes through a web view with a single form. Single throws unless exactly one
            // web view and one form are visible.
            var form = Device.VisibleViews().OfType<WebView>().Single().Forms.Single();
            form.Set("username", user.Phone).Set("password", user.Password);
            // The form is submitted on the UI thread. Sign-in then has thirty seconds to reach one
            // of the allowed screens, and the message names the screen where it stopped.
            Device.Run(() => form.Submit());
            Assert.True(Device.WaitFor(() => screens.Contains(AppHost.Screen), TimeSpan.FromSeconds(30)), $"sign-in ended on {AppHost.Screen}");
            SettleUnlessVideo();
        }
    }
}
