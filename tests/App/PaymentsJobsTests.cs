/*
 * End-to-end tests pay for mobile recharges, calling cards, bills, NOL top-ups, a
 * buy-now-pay-later phone and donations from the card, then check each debit and history entry.
 * Most tests read the balance, walk the screens by view id, take the total from the summary's
 * name/value rows, and assert the balance fell by exactly that amount. The refusal tests assert
 * the balance did not move. Shared helpers add recharge beneficiaries, billers and NOL cards, each
 * confirmed with the backend's last one-time code. ClickInto waits for screens whose looping video
 * keeps the app from settling.
 */
using Android.Host;
using Android.Views;
using Android.Widget;
using BelteZo.Tests.Backend;
using Google.Android.Material.TextField;

namespace BelteZo.Tests.App
{
    /// <summary>Mobile recharge, bill payments and NOL top-up, buy now pay later, donations.</summary>
    public class PaymentsJobsTests
    {
        /// <summary>
        /// Recharges a bundle with automatic renewal for a new local beneficiary, checks the debit
        /// and the Successful status in history, then deactivates that renewal and checks it is
        /// gone.
        /// </summary>
        [Fact]
        public void A_local_bundle_recharged_with_automatic_renewal_is_paid_from_the_card_shows_in_the_history_and_its_renewal_can_be_deactivated()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            AppHost.Click("localRechargeLayout");
            // The first recharge method; the helper asserts it opens the beneficiary details
            // screen.
            Pick("recyclerview_recharge_methods", 0);
            // A random nine-digit number, so only this run's renewal row ends with it.
            var number = LocalNumber("52");
            AddRechargeBeneficiary("Ahmed", number);
            Assert.Equal("LocalRechargeMainActivity", AppHost.Screen);
            AppHost.Click("tabRight");
            AppHost.Click("selectBundleButton");
            Assert.Equal("MobileRechargeSummaryActivity", AppHost.Screen);
            AppHost.Click("autoRenewalSwitch");
            // Turning on renewal opens exactly one dialog; its positive button confirms, and
            // Single throws if more are open.
            Device.Click(Device.Dialogs.Single().FindViewById(Android.Resource.Id.Button1));
            Device.Settle();
            // The total is read after renewal is on, so the debit check uses the figure the
            // summary shows at payment.
            var total = AppHost.Amount(Rows("rvList")["Mobile recharge details total"]);
            AppHost.Click("ContinueButton");
            Assert.Equal("MobileRechargeCongratulationsActivity", AppHost.Screen);
            Assert.Equal(balance - total, AppHost.Balance());

            ContinuePastRating();
            Assert.Equal("MobileRechargeMainActivity", AppHost.Screen);
            Pick("recyclerview_mobile_recharge_history", 0);
            Assert.Equal("MobileRechargeDetailsActivity", AppHost.Screen);
            Assert.Equal("Successful", AppHost.Text("statusTextView"));
            Device.Back();
            Device.Settle();

            AppHost.Click("layout_automatic_recharges");
            Assert.Equal("AutomaticRechargeBundlesActivity", AppHost.Screen);
            var renewals = (ViewGroup)AppHost.Find("mobileRechargeAutomaticRechargesBundlesRecyclerView");
            // Single finds the one renewal row whose text ends with this run's number; it throws
            // if none or several match.
            var renewal = Enumerable.Range(0, renewals.ChildCount).Select(renewals.GetChildAt).Single(r => Device.Texts(r).Any(t => t.EndsWith(number)));
            // The deactivation screen plays a looping video, so the tap waits for the screen
            // instead of settling.
            ClickInto(Device.Find("deactivate_button", renewal), "DeactivateRechargeBundleVideoActivity");
            Device.Click(AppHost.Find("ContinueButton"));
            // A wait, not Settle, because the video screen is still behind the dialog.
            Assert.True(Device.WaitFor(() => Device.Dialogs.Count == 1));
            ClickInto(Device.Dialogs.Single().FindViewById(Android.Resource.Id.Button1), "ILOEPaymentStatusActivity");
            AppHost.Click("ContinueButton");
            AppHost.Click("localRechargeLayout");
            AppHost.Click("tabRight");
            AppHost.Click("layout_automatic_recharges");
            // Reopening the automatic recharges screen must show no text ending with the
            // deactivated number.
            Assert.DoesNotContain(Device.Texts(Device.TopView), t => t.EndsWith(number));
        }

        [Fact]
        public void A_calling_card_is_paid_from_the_card_and_closing_the_in_app_rating_leads_to_mobile_recharge()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            AppHost.Click("localRechargeLayout");
            // The second method; the first operator and first product then lead straight to the
            // summary, with no beneficiary step.
            Pick("recyclerview_recharge_methods", 1);
            Pick("operatorsRecyclerView", 0);
            Pick("recyclerView", 0);
            var total = AppHost.Amount(Rows("rvList")["Mobile recharge details total"]);
            AppHost.Click("ContinueButton");
            Assert.Equal("InternationalCallingCardActivationInfoActivity", AppHost.Screen);
            Assert.Equal(balance - total, AppHost.Balance());

            AppHost.Click("ContinueButton");
            Assert.Equal("InAppRatingActivity", AppHost.Screen);
            AppHost.Click("closeButton");
            Assert.Equal("MobileRechargeMainActivity", AppHost.Screen);
        }

        [Fact]
        public void A_biller_added_with_the_one_time_code_is_paid_from_the_card_and_the_payment_is_in_the_bill_status()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            // A 10-digit account with the first provider; the returned account number finds the
            // biller row later.
            var account = AddBiller(0, "Home", AccountNumber(10));
            AppHost.Pick("BillersRecyclerView", account);
            Assert.Equal("BillSummaryActivity", AppHost.Screen);
            var total = AppHost.Amount(Rows("summaryRecyclerView")["Bill payments details total"]);
            AppHost.Click("pay_now_button");
            Assert.Equal("CongratulationsActivity", AppHost.Screen);
            Assert.Equal(balance - total, AppHost.Balance());

            ContinuePastRating();
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);
            Pick("bill_payments_history_recyclerView", 0);
            Assert.Equal("BillPaymentDetailsActivity", AppHost.Screen);
            // Bill history shows "Success" while recharge history shows "Successful", so each test
            // checks its own wording.
            Assert.Equal("Success", AppHost.Text("StatusTextView"));

            // Paid in full, the bill has nothing due.
            Device.Back();
            Device.Settle();
            var billers = (ViewGroup)AppHost.Find("BillersRecyclerView");
            // The one biller row that contains the account; it must show the localized not-due
            // text.
            var biller = Enumerable.Range(0, billers.ChildCount).Select(billers.GetChildAt).Single(i => Device.Texts(i).Contains(account));
            Assert.Contains(BelteZo.Localization.LocalizationHelpers.GetString("BillPayments_NotDue"), Device.Texts(biller));
        }

        [Fact]
        public void A_nol_card_added_with_the_one_time_code_is_topped_up_from_the_card_and_the_top_up_is_in_its_history()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            var card = AddNolCard();
            AppHost.Pick("recycler_view_nol_card_beneficiaries", card);
            Assert.Equal("NolRechargeAmountSelectionActivity", AppHost.Screen);
            // The second credit option goes straight to the summary.
            Pick("recycler_view_credits", 1);
            Assert.Equal("NolRechargeSummaryActivity", AppHost.Screen);
            var total = AppHost.Amount(Rows("nolSummaryRecyclerView")["Bill payments details total"]);
            // The top-up lands on a looping tips video, so the check waits for that screen; the
            // debit is checked there.
            ClickInto(AppHost.Find("payNowButton"), "NolVideoTipsActivity");
            Assert.Equal(balance - total, AppHost.Balance());
            // Continue leaves the video for the dashboard; only then can the app settle.
            ClickInto(AppHost.Find("ContinueButton"), "DashboardActivity");
            Device.Settle();

            AppHost.Click("nol_card_root_layout");
            Assert.Equal("NolRechargeMainActivity", AppHost.Screen);
            AppHost.Click("tabRight");
            // The first amount found in the history list must equal the total paid.
            Assert.Equal(total, AppHost.Amount(Device.Find<TextView>("SendAmountTextView", AppHost.Find("NolCardHistoryRecyclerView")).Text));

            // The card cannot be topped up again within ten minutes.
            AppHost.Click("tabLeft");
            AppHost.Pick("recycler_view_nol_card_beneficiaries", card);
            // Picking the same card again must open exactly one dialog holding the wait message.
            Assert.Contains(BelteZo.Localization.Errors.BillPayments_WaitFewMinsForNextTransaction, Device.Texts(Device.Dialogs.Single().Window.DecorView));
        }

        [Fact]
        public void A_nol_card_listed_under_all_bills_is_topped_up_there_from_the_card_and_the_top_up_is_in_its_history()
        {
            AppHost.SignedIn();
            // The card is added through the NOL flow first, then the main menu returns home and
            // the balance is read there.
            var card = AddNolCard();
            AppHost.Pick("MainMenu", "Home");
            var balance = AppHost.Balance();

            AppHost.Click("bill_payment_root_layout");
            // A new NOL card also appears among the bill payment billers and can be paid from that
            // list.
            AppHost.Pick("BillersRecyclerView", card);
            Assert.Equal("BillPaymentsPackagesActivity", AppHost.Screen);
            Pick("creditsRecyclerView", 1);
            var total = AppHost.Amount(Rows("summaryRecyclerView")["Bill payments details total"]);
            AppHost.Click("pay_now_button");
            Assert.Equal("CongratulationsActivity", AppHost.Screen);
            Assert.Equal(balance - total, AppHost.Balance());

            ContinuePastRating();
            AppHost.Pick("MainMenu", "Nol");
            AppHost.Click("tabRight");
            // Back in the NOL screen, the history must show the amount paid under all bills.
            Assert.Equal(total, AppHost.Amount(Device.Find<TextView>("SendAmountTextView", AppHost.Find("NolCardHistoryRecyclerView")).Text));
        }

        [Fact]
        public void A_phone_bought_now_is_ordered_with_its_first_installment_and_delivered_to_the_address_given()
        {
            // A user of the seed with no earned wage access to repay (the EWA test leaves the default user one).
            AppHost.Launch();
            AppHost.SignIn("00971501234573", "dubai@2024");
            Assert.Equal("DashboardActivity", AppHost.Screen);
            var balance = AppHost.Balance();

            AppHost.Click("buyNowButton");
            Assert.Equal("BNPLProductListActivity", AppHost.Screen);
            AppHost.Click("SelectProductButton");
            Assert.Equal("BNPLOrderSummaryActivity", AppHost.Screen);
            // The first price in the order details is taken as the first installment; Continue
            // must debit exactly that before the delivery form.
            var installment = AppHost.Amount(Device.Find<TextView>("PriceTextView", AppHost.Find("orderDetailsRecyclerView")).Text);
            AppHost.Click("ContinueButton");
            Assert.Equal("BNPLDeliveryFormActivity", AppHost.Screen);
            Assert.Equal(balance - installment, AppHost.Balance());

            // The delivery form's three text fields are filled by position.
            var fields = Fields("DeliveryDetailsRecyclerView");
            TypeInto(fields[0], "Tower 3");
            TypeInto(fields[1], "1204");
            TypeInto(fields[2], "Marina");
            AppHost.Click("ContinueButton");
            Assert.Equal("BNPLOrderSuccessfulActivity", AppHost.Screen);
            // The success screen joins the three values with ", " and adds the city itself.
            Assert.Equal("Tower 3, 1204, Marina, Dubai", AppHost.Text("AddressText"));
        }

        [Fact]
        public void A_donation_to_a_cause_is_paid_from_the_card()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            OpenDonation();
            Pick("donation_amounts_recycler_view", 2);
            // The preset amount tapped fills the amount field, and the debit is checked against
            // the value parsed from it.
            var amount = decimal.Parse(AppHost.Text("amount_edit_text"));
            AppHost.Click("ContinueButton");
            // Continue asks for confirmation in one dialog; its positive button pays.
            Device.Click(Device.Dialogs.Single().FindViewById(Android.Resource.Id.Button1));
            Device.Settle();
            Assert.Equal("ILOEPaymentStatusActivity", AppHost.Screen);
            Assert.Equal("Thank you", AppHost.Text("textViewTitle"));
            Assert.Equal(balance - amount, AppHost.Balance());
        }

        [Fact]
        public void A_recharge_number_no_operator_serves_is_refused_and_a_saved_number_leads_to_its_beneficiary_without_adding_it_again()
        {
            AppHost.SignedIn();
            AppHost.Click("localRechargeLayout");
            Pick("recyclerview_recharge_methods", 0);
            // The test expects a number with this prefix to be refused as invalid.
            AppHost.Type("nameEditText", "Omar");
            AppHost.Type("phoneNumberEditText", LocalNumber("53"));
            AppHost.Click("ContinueButton");
            Assert.Equal("MobileRechargeBeneficiaryDetailsActivity", AppHost.Screen);
            Assert.Equal(BelteZo.Localization.LocalizationHelpers.GetError("InvalidPhoneNumber"), AppHost.Text("errorText"));

            var number = LocalNumber("50");
            AppHost.Type("phoneNumberEditText", number);
            AppHost.Click("ContinueButton");
            // A number with this prefix is accepted, and a new number must be confirmed with the
            // one-time code.
            EnterOtp();
            Assert.Equal("LocalRechargeMainActivity", AppHost.Screen);
            Device.Back();
            Device.Settle();
            Pick("recyclerview_recharge_methods", 0);
            AppHost.Type("nameEditText", "Omar again");
            AppHost.Type("phoneNumberEditText", number);
            // The same number added again under another name skips the code screen and goes
            // straight to recharge.
            AppHost.Click("ContinueButton");
            Assert.Equal("LocalRechargeMainActivity", AppHost.Screen);
            Device.Back();
            Device.Settle();
            var beneficiaries = (ViewGroup)AppHost.Find("recyclerview_beneficiaries");
            // Exactly one beneficiary row may contain the number, so the second add did not create
            // a duplicate.
            Assert.Single(Enumerable.Range(0, beneficiaries.ChildCount), i => Device.Texts(beneficiaries.GetChildAt(i)).Any(t => t.Contains(number)));
        }

        [Fact]
        public void A_bill_is_held_to_the_provider_account_length_and_amount_limits_and_one_above_the_balance_is_not_paid()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            // The second provider with an 8-digit account, which the helper checks is refused one
            // digit short.
            var account = AddBiller(1, "Cooling", AccountNumber(8));
            AppHost.Pick("BillersRecyclerView", account);
            Assert.Equal("BillPaymentsInputAmountActivity", AppHost.Screen);
            // The test expects 9 to be below and 20001 to be above this provider's amount limits;
            // each keeps Continue disabled.
            AppHost.Type("amount_text_layout", "9");
            Assert.False(AppHost.Find("ContinueButton").Enabled);
            AppHost.Type("amount_text_layout", "20001");
            Assert.False(AppHost.Find("ContinueButton").Enabled);

            // One more than the truncated balance, so it always exceeds it: 250.75 gives 251. The
            // summary still opens, but paying is refused.
            AppHost.Type("amount_text_layout", ((int)balance + 1).ToString());
            AppHost.Click("ContinueButton");
            Assert.Equal("BillSummaryActivity", AppHost.Screen);
            AppHost.Click("pay_now_button");
            Assert.Equal("BillSummaryActivity", AppHost.Screen);
            // The refusal shows the localized insufficient-balance error in the one open dialog;
            // the screen and the balance stay as they were.
            Assert.Contains(BelteZo.Localization.LocalizationHelpers.GetError("InsufficientBalance"), Device.Texts(Device.Dialogs.Single().Window.DecorView));
            Assert.Equal(balance, AppHost.Balance());
        }

        [Fact]
        public void A_donation_of_nothing_or_above_the_limit_is_refused_without_a_debit()
        {
            AppHost.SignedIn();
            var balance = AppHost.Balance();

            OpenDonation();
            // The test expects zero and 1001 to be refused, each with its own localized message in
            // a dialog.
            foreach (var (amount, message) in new[] { ("0", "Donations_Amount_Validation_Message_Zero_Amount"), ("1001", "Donations_Amount_Validation_Message_LimitReached") })
            {
                AppHost.Type("amount_edit_text_layout", amount);
                AppHost.Click("ContinueButton");
                var dialog = Device.Dialogs.Single().Window.DecorView;
                Assert.Contains(BelteZo.Localization.LocalizationHelpers.GetString(message), Device.Texts(dialog));
                // The dialog's single button closes it so the next amount can be typed on the same
                // screen.
                Device.Click(Device.VisibleViews(dialog).OfType<Button>().Single());
                Device.Settle();
            }

            Assert.Equal("EnterDonationAmountActivity", AppHost.Screen);
            Assert.Equal(balance, AppHost.Balance());
        }

        private static void OpenDonation()
        {
            // Donations are reached from the feature list, and the first campaign opens the amount
            // screen.
            AppHost.Pick("rcvFeature", "Donate");
            Assert.Equal("DonationCampaignsActivity", AppHost.Screen);
            Pick("campaignsRecyclerView", 0);
            Assert.Equal("EnterDonationAmountActivity", AppHost.Screen);
        }

        /// <summary>From the recharge method: the beneficiary's name and number, confirmed with the one-time code.</summary>
        private static void AddRechargeBeneficiary(string name, string number)
        {
            // Called right after choosing a recharge method, which must have opened the
            // beneficiary details screen.
            Assert.Equal("MobileRechargeBeneficiaryDetailsActivity", AppHost.Screen);
            AppHost.Type("nameEditText", name);
            AppHost.Type("phoneNumberEditText", number);
            AppHost.Click("ContinueButton");
            EnterOtp();
        }

        /// <summary>From the dashboard: a UAE biller of the first category (provider <paramref name="provider"/>) with a nickname and account number (one digit short, it cannot go on), confirmed with the one-time code.</summary>
        private static string AddBiller(int provider, string nickname, string account)
        {
            // The first option, country and category are taken in turn, then the provider by
            // index.
            AppHost.Click("bill_payment_root_layout");
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);
            Pick("BeneficiaryOptionsRecyclerView", 0);
            Pick("rv_popular_countries", 0);
            Pick("recyclerView_categories", 0);
            Pick("bill_payments_select_provider_recyclerView", provider);
            Assert.Equal("BillerDetailActivity", AppHost.Screen);
            var fields = Fields("billerDetails_recyclerView");
            TypeInto(fields[0], nickname);
            // The account minus its last digit must keep Continue disabled. For example,
            // "4831902276" is tried as "483190227" first, then typed in full.
            TypeInto(fields[1], account[..^1]);
            Assert.False(AppHost.Find("ContinueButton").Enabled);
            TypeInto(fields[1], account);
            AppHost.Click("ContinueButton");
            Assert.Equal("BillerReviewActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            EnterOtp();
            return account;
        }

        /// <summary>From the dashboard: a new NOL card confirmed with the one-time code; the NOL screen is in front.</summary>
        private static string AddNolCard()
        {
            AppHost.Click("nol_card_root_layout");
            // The NOL screen can open straight on new-card entry; otherwise the first card option
            // leads there.
            if (AppHost.Screen != "EnterNewNolCardDetailsActivity")
                Pick("recycler_view_nol_card_options", 0);
            var card = AccountNumber(10);
            AppHost.Type("BillerValueEditText", card);
            AppHost.Click("ContinueButton");
            EnterOtp();
            Assert.Equal("NolRechargeMainActivity", AppHost.Screen);
            return card;
        }

        /// <summary>Continue on a payment's last screen, closing the in-app rating when the app asks for it.</summary>
        private static void ContinuePastRating()
        {
            // The rating screen shows only sometimes, so it is closed when present.
            AppHost.Click("ContinueButton");
            if (AppHost.Screen == "InAppRatingActivity")
                AppHost.Click("closeButton");
        }

        private static void EnterOtp()
        {
            Assert.Equal("OTPCodeActivity", AppHost.Screen);
            // The backend's last one-time code for the signed-in phone.
            AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
            AppHost.Click("ContinueButton");
        }

        /// <summary>
        /// Next's upper bound is exclusive, so the first digit is 1 to 9 and the rest 0 to 9:
        /// AccountNumber(3) can give "507", never "057".
        /// </summary>
        private static string AccountNumber(int digits) => string.Concat(Enumerable.Range(0, digits).Select(i => Random.Shared.Next(i == 0 ? 1 : 0, 10)));

        /// <summary>A UAE mobile number (9 digits, without the +971) with the operator prefix given.</summary>
        private static string LocalNumber(string prefix) => prefix + AccountNumber(7);

        /// <summary>Taps item <paramref name="n"/> of a shown list.</summary>
        private static void Pick(string list, int n)
        {
            // GetChildAt counts laid-out rows, so n must be an item now on screen.
            Device.Click(((ViewGroup)AppHost.Find(list)).GetChildAt(n));
            Device.Settle();
        }

        /// <summary>A tap that leads to or from a screen whose video loops (the app never settles there): waits for <paramref name="screen"/>.</summary>
        private static void ClickInto(View view, string screen)
        {
            Device.Click(view);
            // Waits until the screen is in front with no dialog open; on failure the message names
            // the expected and the shown screen.
            Assert.True(Device.WaitFor(() => AppHost.Screen == screen && Device.Dialogs.Count == 0), $"{screen} expected, {AppHost.Screen} shown");
        }

        /// <summary>The text fields of a shown list, in order.</summary>
        private static List<EditText> Fields(string list) =>
            Device.VisibleViews(AppHost.Find(list)).OfType<TextInputLayout>().Select(l => l.EditText).ToList();

        /// <summary>
        /// Clears the field before typing, then settles after each field so form checks such as
        /// Continue's state are up to date.
        /// </summary>
        private static void TypeInto(EditText field, string text)
        {
            Device.Type(field, text, clear: true);
            Device.Settle();
        }

        /// <summary>The name/value rows of a shown list.</summary>
        private static Dictionary<string, string> Rows(string list) =>
            Device.VisibleViews(AppHost.Find(list)).OfType<ViewGroup>().Where(g => g.ChildCount > 1 && g.GetChildAt(0) is TextView && g.GetChildAt(1) is TextView)
                .GroupBy(g => ((TextView)g.GetChildAt(0)).Text).ToDictionary(r => r.Key, r => ((TextView)r.First().GetChildAt(1)).Text);
    }
}
