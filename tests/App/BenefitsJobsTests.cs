using System.Globalization;
using Android.App;
using Android.Host;
using Android.Views;
using Android.Widget;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.HR;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.SpendPolicies;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using Google.Android.Material.TextField;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>Salary advance, EWA, online purchase limits, HR, unemployment insurance, QuavoZo.</summary>
    public class BenefitsJobsTests
    {
        /// <summary>
        /// Every AppHost.Click settles before it returns, so two ContinueButton clicks in a row
        /// move through two screens in turn, not one.
        /// </summary>
        [Fact]
        public void A_salary_advance_is_credited_to_the_balance_and_a_second_one_waits_until_it_is_repaid()
        {
            AppHost.SignedIn();
            // This is read first and compared as a difference, because earlier tests in the same
            // run may already have changed this user's balance.
            var before = AppHost.Balance();

            Tap(QuickAction("Salary advance"));
            Assert.Equal("SalaryAdvanceEligibilityCheckResultActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("SelectLanguageActivity", AppHost.Screen);
            Pick("selectLanguageRecyclerView", 0);
            // On the language screen the Continue button is what opens the video, so it is handed
            // to WatchVideo instead of being clicked.
            WatchVideo(AppHost.Find("ContinueButton"), "SalaryAdvanceVideoActivity");
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            Assert.Equal("SalaryAdvanceTermsAndConditionsActivity", AppHost.Screen);
            // The key facts statement is in a WebView, so it is checked through the page HTML
            // rather than through native text views.
            Assert.Contains("Salary advance key facts statement", Device.VisibleViews().OfType<Android.Webkit.WebView>().Single().Html);
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            Assert.Equal("SalaryAdvanceAmountActivity", AppHost.Screen);
            // The amount field is prefilled and left as it is, so its value is the sum the balance
            // should grow by.
            var amount = decimal.Parse(((EditText)AppHost.Find("sa_amountEditText")).Text);
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            Assert.Equal("SalaryAdvanceSummaryActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            ConfirmOtp();

            Assert.Equal("SalaryAdvanceCongratulationsActivity", AppHost.Screen);
            // For example, a balance of 500 before and a prefilled 300 should read 800 here.
            Assert.Equal(before + amount, AppHost.Balance());

            // While it is owed, asking again leads to the requirements instead of an amount.
            Tab("Home");
            Tap(QuickAction("Salary advance"));
            Assert.Equal("SalaryAdvanceEligibilityCheckResultActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("SalaryAdvanceRequirementsActivity", AppHost.Screen);
        }

        [Fact]
        public void Earned_wage_access_from_its_quick_action_is_credited_to_the_balance_and_a_second_one_waits_until_it_is_repaid()
        {
            AppHost.SignedIn();
            var before = AppHost.Balance();

            // Here the quick action opens the video screen straight away, with no eligibility or
            // language screens before it.
            WatchVideo(QuickAction("Earned wage access"), "EWAVideoActivity");
            AppHost.Click("ContinueButton");
            Assert.Equal("EWAAmountActivity", AppHost.Screen);
            var amount = decimal.Parse(((EditText)AppHost.Find("ewa_amount_input")).Text);
            AppHost.Click("ContinueButton");
            Assert.Equal("EWASummaryActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            ConfirmOtp();

            Assert.Equal("EWACongratulationsActivity", AppHost.Screen);
            Assert.Equal(before + amount, AppHost.Balance());

            // While it is owed, asking again leads to the requirements.
            Tab("Home");
            Tap(QuickAction("Earned wage access"));
            // Now that an advance is owed, the eligibility screen comes first and Continue leads
            // to the requirements, not to an amount.
            Assert.Equal("EWAEligibilityCheckResultActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("EWARequirementsActivity", AppHost.Screen);
        }

        [Fact]
        public void Online_purchases_are_allowed_only_once_the_warning_is_accepted_and_limited_again()
        {
            AppHost.SignedIn();
            OpenProfileSetting("SP online purchases");
            Assert.Equal("OnlinePurchaseLimitsActivity", AppHost.Screen);

            // This opens a confirmation dialog; button2 is the platform's negative button id and
            // button1 the positive one.
            AppHost.Click("disableLimitsLayout");
            Assert.Equal("CTA cancel", AppHost.Text("android:id/button2"));
            AppHost.Click("android:id/button2");
            // The result is read from the service, not the screen, so the check shows what the
            // bank holds after the dialog is cancelled.
            Assert.True(Service<IOnlinePurchaseLimitsService>().GetPolicyAsync(CancellationToken.None).Result.IsActive);

            AppHost.Click("disableLimitsLayout");
            AppHost.Click("android:id/button1");
            Assert.False(Service<IOnlinePurchaseLimitsService>().GetPolicyAsync(CancellationToken.None).Result.IsActive);

            AppHost.Click("enableLimitsLayout");
            Assert.True(Service<IOnlinePurchaseLimitsService>().GetPolicyAsync(CancellationToken.None).Result.IsActive);
        }

        [Fact]
        public void A_new_leave_request_appears_in_the_history_and_takes_its_days_from_the_balance()
        {
            AppHost.SignedIn();
            // This picks a day after the last end date among the first ten requests, or today if
            // that comes later. If a listed request ends tomorrow, day becomes the day after, so
            // the new request overlaps none of the listed ones left by earlier runs.
            var day = Service<IHRService>().GetLeaveRequestsAsync(10, 1, CancellationToken.None).Result
                .Select(l => DateTime.Parse(l.EndDate, CultureInfo.InvariantCulture).Date.AddDays(1)).Append(DateTime.Today).Max();

            OpenProfileSetting("Leave requests request title");
            Assert.Equal("LeaveRequestsMainActivity", AppHost.Screen);
            // The child count of the history list is kept so the count can be compared after going
            // back from the new request.
            var history = ((ViewGroup)AppHost.Find("leaveRequestRecyclerView")).ChildCount;
            // Amount keeps only digits and dots, so a text like "12 days" gives 12.
            var balance = AppHost.Amount(Device.Find<TextView>("leaverequests_listitem_balance_remaingdays_textview", AppHost.Find("balanceRecycleView")).Text);

            // Back from the new request, the history is still listed.
            AppHost.Click("tabRight");
            AppHost.Click("requestLeaveButton");
            Device.Back();
            Device.Settle();
            Assert.Equal(history, ((ViewGroup)AppHost.Find("leaveRequestRecyclerView")).ChildCount);

            // This continueButton opens the new request form, where the start and end dates are
            // picked.
            AppHost.Click("continueButton");
            PickDate("startDateLayoutButton", day);
            // Start and end fall on the same day, so the request takes exactly one day, which is
            // why the balance should drop by 1 below.
            PickDate("endDateLayoutButton", day);
            AppHost.Click("submitRequestButton");
            Assert.Equal("CongratulationsActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");

            Assert.Equal("LeaveRequestsMainActivity", AppHost.Screen);
            // The newest request is expected first in the list, at child index 0.
            var latest = ((ViewGroup)AppHost.Find("leaveRequestRecyclerView")).GetChildAt(0);
            Assert.Equal("Pending", ((TextView)Device.Find("leaverequests_listitem_history_status_textview", latest)).Text);
            // The period text should begin with a three-letter month and a two-digit day,
            // formatted with the invariant culture.
            Assert.StartsWith(day.ToString("MMM dd", CultureInfo.InvariantCulture), ((TextView)Device.Find("leaverequests_listitem_history_period", latest)).Text);
            Assert.Equal(balance - 1, AppHost.Amount(Device.Find<TextView>("leaverequests_listitem_balance_remaingdays_textview", AppHost.Find("balanceRecycleView")).Text));
        }

        [Fact]
        public void A_payslip_opens_as_a_document()
        {
            AppHost.SignedIn();
            OpenProfileSetting("Profile get payslips title");
            Assert.Equal("AllPayslipsActivity", AppHost.Screen);

            Pick("AllPayslipsRecyclerView", 0);

            Assert.Equal("DocumentPreviewActivity", AppHost.Screen);
            // The preview shows one child per PDF page, so this expects a one-page payslip.
            Assert.Equal(1, ((ViewGroup)AppHost.Find("PdfPagesRecyclerView")).ChildCount);
        }

        [Fact]
        public void An_unemployment_insurance_premium_is_paid_off_the_balance()
        {
            AppHost.SignedIn();
            var before = AppHost.Balance();

            // The tap goes to the mainLayout inside the insurance card container, which is the
            // view that opens the video.
            WatchVideo(Device.Find("mainLayout", AppHost.Find("iloeCardContainerFrameLayout")), "ILOEVideoActivity");
            AppHost.Click("ContinueButton");
            Assert.Equal("ILOESelectPremiumActivity", AppHost.Screen);
            Pick("premiumRecyclerView", 0);
            AppHost.Click("ContinueButton");
            Assert.Equal("ILOETermsAndConditionsActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            Assert.Equal("ILOESummaryActivity", AppHost.Screen);
            // Removing "AED" leaves leading spaces, which the parse accepts, so "AED 12.50" gives
            // 12.50.
            var total = decimal.Parse(AppHost.Text("totalAmountTextView").Replace("AED", string.Empty), CultureInfo.InvariantCulture);
            AppHost.Click("ContinueButton");

            Assert.Equal("ILOEPolicyStatusActivity", AppHost.Screen);
            Assert.Equal(before - total, AppHost.Balance());
        }

        [Fact]
        public void Unblocking_the_card_from_the_unemployment_insurance_summary_opens_the_unblock_without_posting_the_payment()
        {
            // A separate seed user is signed in with SignIn instead of SignedIn, so no ATM PIN
            // prompt is handled and the dashboard is expected straight away.
            AppHost.Launch();
            AppHost.SignIn("00971501234573", "dubai@2024");
            // The card is blocked through the service before the flow starts; the finally block
            // unblocks it so later tests in the run find it usable.
            Service<IUsersService>().BlockCardAsync(CancellationToken.None).Wait();
            try
            {
                WatchVideo(Device.Find("mainLayout", AppHost.Find("iloeCardContainerFrameLayout")), "ILOEVideoActivity");
                AppHost.Click("ContinueButton");
                Pick("premiumRecyclerView", 0);
                AppHost.Click("ContinueButton");
                AppHost.Click("ContinueButton");
                AppHost.Click("ContinueButton");
                // Confirming the blocked-card dialog should open the block screen and leave no
                // dialog behind.
                AppHost.Click("android:id/button1");

                Assert.Equal("BlockCardActivity", AppHost.Screen);
                Assert.Empty(Device.Dialogs);
            }
            finally
            {
                Service<IUsersService>().UnblockCardAsync(CancellationToken.None).Wait();
            }
        }

        [Fact]
        public void A_QuavoZo_member_subscribes_from_the_sign_in_offer_names_a_nominee_downloads_the_certificate_and_sees_the_benefits()
        {
            AppHost.Launch();
            AppHost.SignIn(QuavoZoMember.Phone, QuavoZoMember.Password);
            // This member lands on the QuavoZo offer straight after sign-in, not on the dashboard.
            Assert.Equal("ValuePropsQuavoZoActivity", AppHost.Screen);
            var before = AppHost.Balance();

            AppHost.Click("ValuePropsQuavoZo_CTAButton");
            AppHost.Click("android:id/button1");
            Assert.Equal("CongratulationQuavoZoActivity", AppHost.Screen);
            // Only a drop in the balance is checked here, not its size.
            Assert.True(AppHost.Balance() < before);

            Device.Back();
            Device.Settle();
            Tap(QuickAction("QuavoZo"));
            Assert.Equal("OnboardingQuavoZoActivity", AppHost.Screen);
            AppHost.Click("lifeInsuranceQuavoZoFragment_buttonAddNominee");
            Assert.Equal("LifeInsuranceAddNomineeQuavoZoActivity", AppHost.Screen);
            TypeIn("nomineeNameEditText", "Omar Hassan");
            AppHost.Click("relationshipPickerView");
            Pick("relationshipPickerRecyclerView", 0);
            AppHost.Click("ContinueButton");
            AppHost.Click("changeCountryLinearLayout");
            AppHost.Pick("CountryListRecyclerView", "India - +91");
            Assert.Equal("+91", AppHost.Text("changeCountryPrefixTextView"));
            TypeIn("nomineeMobileNumberEditText", "9876501234");
            AppHost.Click("ContinueButton");

            Assert.Equal("LifeInsuranceResultStatusQuavoZoActivity", AppHost.Screen);
            // The details cache is switched off so the next read returns the nominee just saved,
            // not an answer cached before it was added.
            BelteZo.Base.Services.Helpers.Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
            var membership = Service<IQuavoZoService>().GetQuavoZoDetails(CancellationToken.None).Result.Data;
            Assert.True(membership.IsActive);
            Assert.Equal("Omar Hassan", membership.LifeInsurancePolicyDetails.NomineeDetails.Name);
            Assert.Equal("+91", membership.LifeInsurancePolicyDetails.NomineeDetails.CountryCode);

            // The policy details link their terms inside a text.
            AppHost.Click("continueCTAButton");
            Assert.Equal("NomineePolicyDetailsQuavoZoActivity", AppHost.Screen);
            // ClickSpan must report that it found and tapped the span with this text inside a
            // shown text.
            Assert.True(Device.ClickSpan("Quavo zo terms and conditions"));
            Device.Settle();
            Assert.Equal("QuavoZo membership terms and conditions", Device.VisibleViews().OfType<Android.Webkit.WebView>().Single().Title);
            AppHost.Click("document_download_button_relative_layout");
            Assert.Equal("DocumentPreviewActivity", AppHost.Screen);

            // Managing the membership shows the lucky draw on its card and the other benefits in the list.
            Device.Back();
            Device.Settle();
            OpenProfileSetting("Profile manage subscriptions");
            Pick("subscriptionsRecyclerView", 0);
            Assert.Equal("UnsubscribeQuavoZoActivity", AppHost.Screen);
            Assert.Equal("Monthly lucky draw", AppHost.Text("unsubscribe_c3_lucky_draw_title_text_view"));
            Assert.Contains("Life insurance", Device.Texts(AppHost.Find("unsubscribe_quavozo_values_props_recyclerview")));
            // The lucky draw appears on its own card, so it must be missing from the list of other
            // benefits.
            Assert.DoesNotContain("Monthly lucky draw", Device.Texts(AppHost.Find("unsubscribe_quavozo_values_props_recyclerview")));
        }

        [Fact]
        public void A_QuavoZo_subscription_the_bank_refuses_shows_the_subscription_error_and_not_the_exception()
        {
            AppHost.SignedIn();
            // With the card blocked the bank refuses the subscription, which is what brings up the
            // error dialog.
            Service<IUsersService>().BlockCardAsync(CancellationToken.None).Wait();
            try
            {
                Tap(QuickAction("QuavoZo"));
                Assert.Equal("ValuePropsQuavoZoActivity", AppHost.Screen);
                AppHost.Click("ValuePropsQuavoZo_CTAButton");
                AppHost.Click("android:id/button1");

                // The expected message comes from the app's localization, and the texts searched
                // are those of the single open dialog's window.
                Assert.Contains(BelteZo.Localization.LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"), Device.Texts(Device.Dialogs.Single().Window.DecorView));
            }
            finally
            {
                Service<IUsersService>().UnblockCardAsync(CancellationToken.None).Wait();
            }
        }

        [Fact]
        public void An_advance_amount_rounds_to_tens_and_stays_within_the_limits()
        {
            // The limits are static and shared by every test, so they are saved here and put back
            // in the finally block.
            var (min, max) = (NavigationServiceParameters.SalaryAdvance.MinLoanAmount, NavigationServiceParameters.SalaryAdvance.MaxLoanAmount);
            try
            {
                (NavigationServiceParameters.SalaryAdvance.MinLoanAmount, NavigationServiceParameters.SalaryAdvance.MaxLoanAmount) = (100, 995);

                Assert.Equal(120, SalaryAdvanceHelpers.RoundAmount(125)); // exactly 5 rounds down
                Assert.Equal(130, SalaryAdvanceHelpers.RoundAmount(126));
                Assert.Equal(995, SalaryAdvanceHelpers.RoundAmount(1200)); // above the limit
                Assert.Equal(995, SalaryAdvanceHelpers.RoundAmount(990)); // less than 10 below it
                // 40 is below the minimum of 100, so the minimum is returned.
                Assert.Equal(100, SalaryAdvanceHelpers.RoundAmount(40));
            }
            finally
            {
                (NavigationServiceParameters.SalaryAdvance.MinLoanAmount, NavigationServiceParameters.SalaryAdvance.MaxLoanAmount) = (min, max);
            }
        }

        [Fact]
        public void An_unfinished_profile_or_an_expired_ID_gets_a_dialog_instead_of_the_salary_advance_eligibility_check()
        {
            AppHost.SignedIn();

            // In each case one status keeps the user from the eligibility check: a pending
            // profile, then an expired ID.
            foreach (var (profileStatus, idStatus) in new[] { ("Pending", "Valid"), ("Created", "Expired") })
            {
                var profile = new UserProfile { RmtProfileStatus = profileStatus, EmiratesIdStatus = idStatus };
                // The check runs on the device's UI thread and its task is discarded; Settle then
                // waits for the dialog it shows.
                Device.Run(() => _ = SalaryAdvanceHelpers.CheckForSalaryAdvanceEligibilityAsync(profile, "Dashboard", Service<INavigationService>()));
                Device.Settle();

                Assert.Single(Device.Dialogs);
                Assert.Equal("DashboardActivity", AppHost.Screen);
                // Back closes the dialog so the next case starts with none open.
                Device.Back();
                Device.Settle();
            }
        }

        [Fact]
        public void A_leave_request_ending_before_it_starts_or_on_days_already_requested_is_refused()
        {
            AppHost.SignedIn();
            var requests = Service<IHRService>().GetLeaveRequestsAsync(10, 1, CancellationToken.None).Result;
            // The first request that was not rejected supplies days already taken, for the overlap
            // case below.
            var taken = requests.First(l => l.Status != "Rejected");
            OpenProfileSetting("Leave requests request title");
            AppHost.Click("continueButton");

            var start = DateTime.Parse(taken.StartDate, CultureInfo.InvariantCulture);
            PickDate("startDateLayoutButton", start);
            // An end date one day before the start brings up a dialog as soon as it is picked;
            // after OK the end field must be empty.
            PickDate("endDateLayoutButton", start.AddDays(-1));
            Assert.Single(Device.Dialogs);
            AppHost.Click("android:id/button1");
            Assert.Equal(string.Empty, ((TextInputLayout)AppHost.Find("endDateTextView")).EditText.Text);

            // Ending on the taken request's end date overlaps days already requested, so
            // submitting is refused and the request count stays the same.
            PickDate("endDateLayoutButton", DateTime.Parse(taken.EndDate, CultureInfo.InvariantCulture));
            AppHost.Click("submitRequestButton");
            Assert.Single(Device.Dialogs);
            Assert.Equal("LeaveRequestsNewRequestActivity", AppHost.Screen);
            Assert.Equal(requests.Count, Service<IHRService>().GetLeaveRequestsAsync(10, 1, CancellationToken.None).Result.Count);
        }

        /// <summary>The seed user in the QuavoZo experiment (stubs/Backend/seed.json).</summary>
        private static readonly (string Phone, string Password) QuavoZoMember = ("00971501234580", "alain@2024");

        /// <summary>
        /// Services are resolved from the running app's container, so they act for the user signed
        /// in on the device.
        /// </summary>
        private static T Service<T>() => BelteZo.Base.Bootstrap.Container.Current.Resolve<T>();

        private static void Tap(View view)
        {
            Device.Click(view);
            Device.Settle();
        }

        /// <summary>The dashboard's quick action (middle nav) with this description.</summary>
        private static View QuickAction(string description)
        {
            var list = (ViewGroup)AppHost.Find("rcvFeature");
            // Single throws unless exactly one quick action's description matches this text
            // exactly.
            return Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)
                .Single(v => ((TextView)Device.Find("quickActionDescriptionTextView", v)).Text == description);
        }

        /// <summary>
        /// This picks by position, whereas AppHost.Pick picks by shown text.
        /// </summary>
        private static void Pick(string listId, int n) => Tap(((ViewGroup)AppHost.Find(listId)).GetChildAt(n));

        /// <summary>Taps the main menu (bottom navigation) tab with this title.</summary>
        private static void Tab(string title) =>
            Tap((View)Device.VisibleViews(AppHost.Find("MainMenu")).OfType<TextView>().Single(t => t.Text == title).Parent);

        /// <summary>From the dashboard: the Profile tab, then the setting with this title.</summary>
        private static void OpenProfileSetting(string title)
        {
            Tab("Profile");
            var list = (ViewGroup)AppHost.Find("settings_recycler_view");
            // The setting is found by any text inside a list item, and Single throws if no item or
            // more than one contains it.
            Tap(Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).Single(v => Device.Texts(v).Contains(title)));
        }

        /// <summary>Opens the date picker with this button and sets the day.</summary>
        private static void PickDate(string buttonId, DateTime day)
        {
            AppHost.Click(buttonId);
            var dialog = Device.Dialogs.OfType<DatePickerDialog>().Single();
            // DatePicker months count from zero, so March (Month 3) is passed as 2; the update
            // runs on the UI thread.
            Device.Run(() => dialog.DatePicker.UpdateDate(day.Year, day.Month - 1, day.Day));
            AppHost.Click("android:id/button1");
        }

        /// <summary>Types into the text field a TextInputLayout holds.</summary>
        private static void TypeIn(string layoutId, string text)
        {
            // With clear set, the typed text replaces whatever the field already held.
            Device.Type(((TextInputLayout)AppHost.Find(layoutId)).EditText, text, clear: true);
            Device.Settle();
        }

        /// <summary>
        /// Taps a view that opens a video screen and watches the video to its end (a playing video
        /// keeps the app busy, so the screen is waited for rather than settled).
        /// </summary>
        private static void WatchVideo(View view, string screen)
        {
            Device.Click(view);
            // This polls for up to 20 seconds until the named screen shows a playing VideoView; on
            // failure the device description becomes the assertion message.
            Assert.True(Device.WaitFor(() => AppHost.Screen == screen && Device.VisibleViews().OfType<VideoView>().Any(v => v.IsPlaying), TimeSpan.FromSeconds(20)), Device.Describe());
            // Ending the media is what lets the app go idle, so Settle can return afterwards.
            Device.FinishMedia();
            Device.Settle();
        }

        /// <summary>Types the one-time password the backend sent and continues.</summary>
        private static void ConfirmOtp()
        {
            Assert.Equal("OTPCodeActivity", AppHost.Screen);
            // The code is read from the backend's console, so this only works when the test run
            // started the backend itself.
            AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
            AppHost.Click("ContinueButton");
        }
    }
}
