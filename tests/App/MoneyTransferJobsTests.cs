/*
 * End-to-end tests drive the signed-in app through money transfer, direct card-to-card transfer
 * and beneficiary editing by tapping views by their id names, then check balances, screens and
 * lists. Each test calls AppHost.SignedIn or signs in itself first, because every later step
 * expects the dashboard and a known user. Payment tests read the balance before sending and the
 * total from the summary screen, then assert that the balance fell by exactly that total. Private
 * helpers fill fields by position, read name/value rows, open deep links, delete list items and
 * make random digit strings so repeated runs add distinct beneficiaries.
 */
using System.Globalization;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Droid.Core.Deeplinking;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.BankSearch;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>Money transfer, direct transfer, edit beneficiaries; then the rules they rest on.</summary>
    public class MoneyTransferJobsTests
    {
        /// <summary>
        /// Walks the whole add-beneficiary flow for a bank account, sends 100 to the new
        /// beneficiary, and checks three results: the debit equals the summary total, the newest
        /// history row names the beneficiary, and it shows the amount.
        /// </summary>
        [Fact]
        public void Adding_a_bank_beneficiary_and_sending_money_debits_the_card_and_lists_the_transfer()
        {
            AppHost.SignedIn();
            AppHost.Click("sendnow_button");
            AppHost.Click("add_beneficiary_button");
            AppHost.Click("ContinueButton");
            AppHost.Pick("transfer_method_recyclerview", "Bank transfer");
            // Values go to the visible text fields by position, so the null leaves the second
            // field untouched and the phone number lands in the fourth.
            Fill("Priya", null, "Nair", "9876543210");
            AppHost.Click("ContinueButton");
            AppHost.Pick("fieldsContainerRecyclerView", "Search their bank");
            AppHost.Pick("banksRecyclerView", "State Bank of India");
            AppHost.Pick("mtsbb_Branches_RecyclerView", "Kochi Main");
            // A fresh random 12-digit account number with no leading zero, so each run adds a
            // different account.
            Fill(Digits(12));
            AppHost.Click("ContinueButton");
            // The review rows are keyed by their label text, so this reads the value shown beside
            // the "Branch" label.
            Assert.Equal("Kochi Main", Rows("recyclerView")["Branch"]);
            AppHost.Click("ContinueButton");
            Assert.Equal("MoneyTransferRateSendMoneyActivity", AppHost.Screen);

            // Read before sending so the later check can compare the exact debit and not just a
            // change.
            var before = AppHost.Balance();
            AppHost.Type("editTextExSendAmount", "100");
            AppHost.Click("buttonWithSpinnerSendNow");
            // The total can include charges on top of the 100 typed, so the debit is checked
            // against this figure and not against the amount sent.
            var total = AppHost.Amount(Rows("activityMoneyTransferSummary_TransferDetailsRecyclerView")["Total"]);
            // Find gives null when no view has that id, so this asserts the summary skips its
            // first-step section for this flow.
            Assert.Null(Device.Find("activityMoneyTransferSummary_FirstStep"));
            AppHost.Click("ContinueButton");

            Assert.Equal("MoneyTransferInfoActivity", AppHost.Screen);
            Assert.Equal(before - total, AppHost.Balance());
            Open("/moneytransfer");
            AppHost.Click("tabRight");
            // The first laid-out child of the history list is taken as the newest transfer; its
            // texts must include the beneficiary name and the amount in AED.
            var newest = Device.Texts(((ViewGroup)AppHost.Find("rcvLoadMore")).GetChildAt(0)).ToList();
            Assert.Contains("Priya Nair", newest);
            Assert.Contains("100.00 AED", newest);
        }

        /// <summary>
        /// Sends 100 by cash pickup to a new beneficiary, confirms it with the SMS code, then
        /// checks the PIN on the info screen and on the details screen.
        /// </summary>
        [Fact]
        public void A_cash_pickup_transfer_shows_its_PIN_and_leads_to_its_details()
        {
            AppHost.SignedIn();
            AppHost.Click("sendnow_button");
            AppHost.Click("add_beneficiary_button");
            AppHost.Click("ContinueButton");
            AppHost.Pick("transfer_method_recyclerview", "Cash pickup");
            // This method's form has three fields: first name, last name and a random 10-digit
            // phone number.
            Fill("Ravi", "Kumar", Digits(10));
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            AppHost.Type("editTextExSendAmount", "100");
            AppHost.Click("buttonWithSpinnerSendNow");
            AppHost.Click("ContinueButton");
            AppHost.Click("ContinueButton");
            // The backend's last one-time code for the signed-in phone is typed into the code
            // screen.
            AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
            AppHost.Click("ContinueButton");
            Assert.Equal("MoneyTransferInfoActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");

            Assert.Equal("MoneyTransferCashPickupInfoActivity", AppHost.Screen);
            var pin = AppHost.Text("cashPickupPinTextView");
            // A PIN must be two groups of four digits split by one space, for example "1234 5678".
            Assert.Matches(@"^\d{4} \d{4}$", pin);
            AppHost.Click("ContinueButton");
            Assert.Equal("MoneyTransferDetailsActivity", AppHost.Screen);
            // The details screen must show the very PIN read from the info screen.
            Assert.Equal(pin, AppHost.Text("cashPickupPinTextView"));
        }

        [Fact]
        public void After_a_transfer_the_retention_experiment_shows_spin_the_wheel_to_group_A_and_the_gold_ticket_to_group_B()
        {
            // Each tuple pairs a seeded user with its saved beneficiary and the screen its
            // experiment group should get after a transfer. The app is relaunched for each user,
            // so the second sign-in starts clean.
            foreach (var (phone, password, beneficiary, screen) in new[]
            {
                ("00971501234574", "ajman@2024", "Bilal Ahmed", "MoneyTransferSpinWheelActivity"),
                ("00971501234575", "sharjah@2024", "Ayesha Malik", "MoneyTransferGoldTicketActivity"),
            })
            {
                AppHost.Launch();
                AppHost.SignIn(phone, password);
                AppHost.Click("sendnow_button");
                AppHost.Pick("beneficiaries_recycler_view", beneficiary);
                AppHost.Click("ContinueButton");
                AppHost.Type("editTextExSendAmount", "100");
                AppHost.Click("buttonWithSpinnerSendNow");
                AppHost.Click("ContinueButton");
                Assert.Equal("MoneyTransferInfoActivity", AppHost.Screen);
                AppHost.Click("ContinueButton");
                Assert.Equal(screen, AppHost.Screen);
                // Only the wheel needs extra steps: spinning it, then closing the reward dialog.
                if (screen == "MoneyTransferSpinWheelActivity")
                {
                    // The wheel plays once, then the reward shows; its Close leads to money transfer.
                    AppHost.Click("ContinueButton");
                    // The reward is a dialog read through its standard title view and closed with
                    // its positive button.
                    Assert.Equal("Spin the wheel", AppHost.Text("android:id/title"));
                    AppHost.Click("android:id/button1");
                    Assert.Equal("MoneyTransferMainActivity", AppHost.Screen);
                }
            }
            // After the loop the second user's gold ticket screen is still in front. Its date must
            // be two digits, a capitalised month word and four digits.
            Assert.Matches(@"^\d{2} [A-Z][a-z]+ \d{4}$", AppHost.Text("checkGoldDateTextView"));
        }

        [Fact]
        public void Rate_comparison_shows_the_saving_against_an_exchange_house_and_leads_to_transfers()
        {
            // No screen of the app leads here: it opens by its navigation key, as the app maps it.
            AppHost.SignedIn();
            // The navigation service is resolved from the app's container and asked for the screen
            // by its key; Settle then lets the app finish the move before any view is read.
            Device.Run(() => Service<INavigationService>().NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "MoneyTransferRateComparison"));
            Device.Settle();

            // The last row of each rate list holds the figure compared: our cost against the
            // exchange house's cost.
            var ours = AppHost.Amount(RateRows("moneyTransfer_rateComparison_drararix_recyclerView").Last());
            var theirs = AppHost.Amount(RateRows("moneyTransfer_rateComparison_exchange_houses_recyclerView").Last());
            Assert.True(theirs > ours);
            // The saving is the plain difference and sits at the end of the text after a space;
            // for example, ours 3.20 and theirs 3.50 must end with " 0.30".
            Assert.EndsWith(" " + (theirs - ours), AppHost.Text("moneyTransfer_rateComparison_saving_text"));
            AppHost.Click("moneyTransfer_rateComparison_sendMoneyButton");
            Assert.Equal("MoneyTransferMainActivity", AppHost.Screen);
        }

        [Fact]
        public void The_dashboard_rate_card_shows_the_rate_of_the_chosen_transfer_method()
        {
            AppHost.SignedIn();
            // Blocks on the corridor call, then picks the one corridor whose currency matches the
            // card's currency label. Single throws if none or several match.
            var methods = Service<IMoneyTransferService>().GetMoneyTransferCorridorsAsync(CancellationToken.None).Result
                .Single(c => c.Currency == AppHost.Text("moneytransfer_rates_currency_textview")).MoneyTransferMethods;
            // Looks up one method's rate by its type code; Single throws unless exactly one method
            // has that type.
            decimal Rate(string type) => methods.Single(m => m.MoneyTransferMethodType == type).Rate;

            Assert.Equal(Rate("BANKTRANSFER"), AppHost.Amount(AppHost.Text("moneytransfer_rates_rate_textview")));
            // Switching method must swap the shown rate, and switching back must restore the bank
            // transfer rate.
            AppHost.Click("moneytransfer_rates_cashpickup_textview");
            Assert.Equal(Rate("CASHPICKUP"), AppHost.Amount(AppHost.Text("moneytransfer_rates_rate_textview")));
            AppHost.Click("moneytransfer_rates_banktransfer_textview");
            Assert.Equal(Rate("BANKTRANSFER"), AppHost.Amount(AppHost.Text("moneytransfer_rates_rate_textview")));
        }

        [Fact]
        public void Sending_to_another_card_holder_debits_the_card_and_lists_the_transfer()
        {
            AppHost.SignedIn();
            // Leaves the app on the amount screen for the fixed card-holder beneficiary, adding
            // that beneficiary first if needed.
            ToDirectTransferAmount();

            var before = AppHost.Balance();
            // The amount screen has one text field, so Fill puts 100 in it.
            Fill("100");
            AppHost.Click("ContinueButton");
            // The last summary row holds the total. Here it must be 101, so 100 sent costs the
            // card 101.
            var total = AppHost.Amount(Rows("activityMoneyTransferSummary_TransferDetailsRecyclerView").Last().Value);
            AppHost.Click("ContinueButton");

            Assert.Equal("MoneyTransferInfoActivity", AppHost.Screen);
            Assert.Equal(101m, total);
            Assert.Equal(before - total, AppHost.Balance());
            // The direct-transfer history has its own link path; its right tab lists past
            // transfers, newest first.
            Open("/moneytransfer/c3toc3");
            AppHost.Click("tabRight");
            var newest = Device.Texts(((ViewGroup)AppHost.Find("rcvLoadMore")).GetChildAt(0)).ToList();
            Assert.Contains("Rohan Mehta", newest);
            Assert.Contains("100.00 AED", newest);
        }

        [Fact]
        public void Beneficiaries_deleted_on_the_edit_screen_are_gone_from_money_transfer_and_mobile_recharge()
        {
            AppHost.SignedIn();
            // The six random digits become letters by their offset from 'a', so "305120" gives
            // "dafbca". The last name is unique per run and can be found again.
            var lastName = "Khan" + new string(Digits(6).Select(d => (char)('a' + d - '0')).ToArray());
            // The bank beneficiary is added through the service, not the screens, and Wait blocks
            // until the backend has it.
            Service<IMoneyTransferService>().PostMoneyTransferBeneficiaryAsync(new MoneyTransferBeneficiaryRequest
            {
                TransferMethod = "BANKTRANSFER",
                PersonalDetails = new MoneyTransferBeneficiaryPersonalDetails { FirstName = "Zaid", LastName = lastName, CountryCode2 = "PK", PhoneNumber = "923001112233" },
                BankDetails = new MoneyTransferBeneficiaryRequestBankDetails { BankId = 201, AccountNumber = Digits(14) },
            }, CancellationToken.None).Wait();
            // A random local number that only this run's recharge beneficiary has, used later to
            // check it is gone.
            var phone = "97152" + Digits(7);
            Service<IMobileRechargeService>().AddMobileRechargeBeneficiaryAsync(new MobileRechargePostBeneficiaryDetails
            {
                FullName = "Sara " + lastName, PhoneNumber = phone, RechargeType = "Local", CountryCode2 = "AE", SelectedProviderCode = "DU",
            }, CancellationToken.None).Wait();

            // Raised because both beneficiaries were added through the services and not through
            // the app's screens, before the edit screen loads its list.
            BelteZo.Base.Services.Helpers.Globals.IsMTBeneficiariesForceRefreshRequired = true;
            Open("/profile");
            AppHost.Pick("settings_recycler_view", "Profile edit beneficiaries");
            Assert.Equal("EditBeneficiariesActivity", AppHost.Screen);
            // The money transfer list shows first; the right tab switches to the mobile recharge
            // list for the second deletion.
            Delete("beneficiariesV2RecyclerView", "Zaid " + lastName);
            AppHost.Click("tabRight");
            Delete("rv_beneficiaries", "Sara " + lastName);

            // Raised again before the beneficiaries are read back through the service.
            BelteZo.Base.Services.Helpers.Globals.IsMTBeneficiariesForceRefreshRequired = true;
            // Deletion must reach the backend, so both lists are fetched again and must no longer
            // hold the unique name or number.
            Assert.DoesNotContain(Service<IMoneyTransferService>().GetMoneyTransferBeneficiariesAsync(CancellationToken.None).Result, b => b.LastName == lastName);
            Assert.DoesNotContain(Service<IMobileRechargeService>().GetMobileRechargeBeneficiariesAsync(string.Empty, CancellationToken.None).Result, b => b.PhoneNumber == phone);
        }

        [Fact]
        public void Sending_more_than_the_balance_abroad_is_refused_and_nothing_is_debited()
        {
            AppHost.SignedIn();
            Open("/moneytransfer");
            AppHost.Pick("beneficiaries_recycler_view", "Imran Shah");
            AppHost.Click("ContinueButton");
            Assert.Equal("MoneyTransferRateSendMoneyActivity", AppHost.Screen);

            var before = AppHost.Balance();
            // The balance is truncated, then raised by one, so it always exceeds the balance:
            // 250.75 gives 251, and 250 gives 251.
            AppHost.Type("editTextExSendAmount", ((int)before + 1).ToString(CultureInfo.InvariantCulture));
            AppHost.Click("buttonWithSpinnerSendNow");

            // The refused send stays on the amount screen, and the localized insufficient-balance
            // error appears somewhere in the device's description.
            Assert.Equal("MoneyTransferRateSendMoneyActivity", AppHost.Screen);
            Assert.Contains(BelteZo.Localization.LocalizationHelpers.GetError("InsufficientBalance"), Device.Describe());
            Assert.Equal(before, AppHost.Balance());
        }

        [Fact]
        public void Direct_transfer_amounts_below_the_minimum_or_above_the_maximum_cannot_be_sent()
        {
            AppHost.SignedIn();
            ToDirectTransferAmount();

            // The test expects 5 to be below the minimum and 2001 to be above the maximum. Each
            // value is typed over the previous one.
            foreach (var (amount, error) in new[] { ("5", "DirectTransfer_MinLimit_Format"), ("2001", "DirectTransfer_MaxLimit_Format") })
            {
                Fill(amount);
                // The error text is a format string, so only the part before its first placeholder
                // is compared. For example, "Minimum is {0}" checks "Minimum is ".
                Assert.StartsWith(BelteZo.Localization.LocalizationHelpers.GetError(error).Split('{')[0], AppHost.Text("errorMessageTextView"));
                // The amount must also keep Continue disabled, not just show the message.
                Assert.False(AppHost.Find("ContinueButton").Enabled);
            }
        }

        [Fact]
        public void Beneficiary_checks_refuse_a_number_without_a_card_and_an_account_of_the_wrong_length()
        {
            AppHost.SignedIn();
            // The tap goes to the main_layout view found inside the direct-transfer card, not to
            // the card container itself.
            Device.Click(Device.Find("main_layout", AppHost.Find("directTransferCardContainer")));
            Device.Settle();
            AppHost.Click("addBeneficiaryButton");
            // A name and a number with no card behind it; the refusal keeps the app on the details
            // screen.
            Fill("Nobody", "559999999");
            AppHost.Click("ContinueButton");
            Assert.Equal("MobileRechargeBeneficiaryDetailsActivity", AppHost.Screen);
            Assert.Equal(BelteZo.Localization.LocalizationHelpers.GetError("InvalidPhoneNumber"), AppHost.Text("errorText"));

            Open("/moneytransfer");
            AppHost.Click("add_beneficiary_button");
            AppHost.Click("ContinueButton");
            AppHost.Pick("transfer_method_recyclerview", "Bank transfer");
            Fill("Anil", null, "Menon", "9876500022");
            AppHost.Click("ContinueButton");
            AppHost.Pick("fieldsContainerRecyclerView", "Search their bank");
            AppHost.Pick("banksRecyclerView", "HDFC Bank");
            AppHost.Pick("mtsbb_Branches_RecyclerView", "Chennai Anna Salai");
            // The test expects this bank to need 14 digits, so 13 leaves Continue disabled.
            // Tapping it anyway must open no window, and 14 digits enable it.
            Fill(Digits(13));
            Assert.False(AppHost.Find("ContinueButton").Enabled);
            AppHost.Click("ContinueButton");
            Assert.Equal("BeneficiaryDetailsActivity", AppHost.Screen);
            Assert.Empty(Device.Windows);
            Fill(Digits(14));
            Assert.True(AppHost.Find("ContinueButton").Enabled);
        }

        /// <summary>From the dashboard's card-to-card card to the amount screen for Rohan Mehta (added with the SMS code when not yet a beneficiary).</summary>
        private static void ToDirectTransferAmount()
        {
            Device.Click(Device.Find("main_layout", AppHost.Find("directTransferCardContainer")));
            Device.Settle();
            Assert.Equal("DirectTransferMainActivity", AppHost.Screen);
            // The pattern match covers a missing list as well as a list without the beneficiary.
            // Either way the beneficiary is added with the SMS code, so the helper works on a
            // fresh account and on one already used.
            if (Device.Find("beneficiariesRecyclerView") is View list && Device.Texts(list).Contains("Rohan Mehta"))
            {
                AppHost.Pick("beneficiariesRecyclerView", "Rohan Mehta");
            }
            else
            {
                AppHost.Click("addBeneficiaryButton");
                Fill("Rohan", "551234568");
                AppHost.Click("ContinueButton");
                // Adding a new card-holder beneficiary needs the backend's last one-time code for
                // the signed-in phone.
                AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
                AppHost.Click("ContinueButton");
            }

            Assert.Equal("DirectTransferAmountActivity", AppHost.Screen);
        }

        private static void Delete(string list, string name)
        {
            // The delete icon is looked up inside the row that shows the name, so only that
            // beneficiary is targeted.
            Device.Click(Device.Find("deleteImageView", AppHost.Item(list, name)));
            Device.Settle();
            // Exactly one visible button must carry the confirm text; Single throws otherwise.
            Device.Click(Device.VisibleViews().OfType<Button>().Single(b => b.Text == "CTA delete"));
            Device.Settle();
            // The name must no longer appear anywhere in the top view after the deletion settles.
            Assert.DoesNotContain(name, Device.Texts(Device.TopView));
        }

        /// <summary>A link opened on the phone (https://deeplink.example/...), as the app's link activity receives it.</summary>
        private static void Open(string path)
        {
            // The path is appended to the link host and delivered as a view intent to the app's
            // deep-link activity, the way a tapped link would arrive.
            Device.Launch(typeof(DeepLinkingActivity), new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://deeplink.example" + path)));
            Device.Settle();
        }

        private static IEnumerable<View> Children(string list)
        {
            var group = (ViewGroup)AppHost.Find(list);
            // Yields the list's current children by index. For a recycling list, these are only
            // the rows laid out now.
            return Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt);
        }

        /// <summary>Types the values into the shown text fields in order (null skips one).</summary>
        private static void Fill(params string[] values)
        {
            // Search boxes are left out, so positions count only the form's own fields; more
            // values than fields would throw.
            var fields = Device.VisibleViews().OfType<EditText>().Where(e => Device.IdName(e.Id) != "searchEditText").ToList();
            for (var i = 0; i < values.Length; i++)
            {
                // A null entry keeps that field's current text, and clear: true replaces whatever
                // the field held.
                if (values[i] != null)
                    Device.Type(fields[i], values[i], clear: true);
            }

            Device.Settle();
        }

        /// <summary>
        /// Each child must hold both a name view and a value view. ToDictionary throws if two rows
        /// share a name.
        /// </summary>
        private static Dictionary<string, string> Rows(string list) =>
            Children(list).ToDictionary(r => ((TextView)Device.Find("nameTextView", r)).Text, r => ((TextView)Device.Find("valueTextView", r)).Text);

        private static IEnumerable<string> RateRows(string list) =>
            Children(list).Select(r => ((TextView)Device.Find("moneyTransfer_ratesDetails_subTitle", r)).Text);

        /// <summary>
        /// Services come from the app's own container, so tests act on the same backend state the
        /// screens use.
        /// </summary>
        private static T Service<T>() => Container.Current.Resolve<T>();

        /// <summary>
        /// The first digit is 1 to 9 and the rest are 0 to 9, so Digits(4) can give "7043" but
        /// never "0431".
        /// </summary>
        private static string Digits(int count) =>
            string.Concat(Enumerable.Range(0, count).Select(i => (char)('0' + (i == 0 ? Random.Shared.Next(1, 10) : Random.Shared.Next(10)))));
    }
}
