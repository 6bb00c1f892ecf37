using Android.Host;
using Android.Views;
using Android.Widget;
using BelteZo.Tests.Backend;
using Google.Android.Material.TextField;

namespace BelteZo.Tests.App
{
    /// <summary>Jobs 12, 13, 21 and 24 (JOBS.md): mobile recharge, bill payments and NOL top-up, buy now pay later, donations.</summary>
    public class PaymentsJobsTests
    {
        [Fact]
        public void A_biller_added_with_the_one_time_code_is_paid_from_the_card_and_the_payment_is_in_the_bill_status()
        {
            AppHost.SignedIn();
            var balance = Balance();

            AppHost.Click("bill_payment_root_layout");
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);
            Pick("BeneficiaryOptionsRecyclerView", 0);
            Pick("rv_popular_countries", 0);
            Pick("recyclerView_categories", 0);
            Pick("bill_payments_select_provider_recyclerView", 0);
            Assert.Equal("BillerDetailActivity", AppHost.Screen);
            var fields = Fields("billerDetails_recyclerView");
            TypeInto(fields[0], "Home");
            TypeInto(fields[1], AccountNumber());
            AppHost.Click("ContinueButton");
            Assert.Equal("BillerReviewActivity", AppHost.Screen);
            AppHost.Click("ContinueButton");
            EnterOtp();
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);

            Pick("BillersRecyclerView", 0);
            Assert.Equal("BillSummaryActivity", AppHost.Screen);
            var total = Amount(Rows("summaryRecyclerView")["Bill payments details total"]);
            AppHost.Click("pay_now_button");
            Assert.Equal("CongratulationsActivity", AppHost.Screen);
            Assert.Equal(balance - total, Balance());

            AppHost.Click("ContinueButton");
            if (AppHost.Screen == "InAppRatingActivity")
                AppHost.Click("closeButton");
            Assert.Equal("BillPaymentsMainActivity", AppHost.Screen);
            Pick("bill_payments_history_recyclerView", 0);
            Assert.Equal("BillPaymentDetailsActivity", AppHost.Screen);
            Assert.Equal("Success", AppHost.Text("StatusTextView"));
        }

        [Fact]
        public void A_nol_card_added_with_the_one_time_code_is_topped_up_from_the_card_and_the_top_up_is_in_its_history()
        {
            AppHost.SignedIn();
            var balance = Balance();

            AppHost.Click("nol_card_root_layout");
            var card = AccountNumber();
            if (AppHost.Screen != "EnterNewNolCardDetailsActivity")
                Pick("recycler_view_nol_card_options", 0);
            AppHost.Type("BillerValueEditText", card);
            AppHost.Click("ContinueButton");
            EnterOtp();
            Assert.Equal("NolRechargeMainActivity", AppHost.Screen);

            PickItemWith("recycler_view_nol_card_beneficiaries", card);
            Assert.Equal("NolRechargeAmountSelectionActivity", AppHost.Screen);
            Pick("recycler_view_credits", 1);
            Assert.Equal("NolRechargeSummaryActivity", AppHost.Screen);
            var total = Amount(Rows("nolSummaryRecyclerView")["Bill payments details total"]);
            ClickInto("payNowButton", "NolVideoTipsActivity");
            Assert.Equal(balance - total, Balance());
            ClickInto("ContinueButton", "DashboardActivity");

            AppHost.Click("nol_card_root_layout");
            Assert.Equal("NolRechargeMainActivity", AppHost.Screen);
            AppHost.Click("tabRight");
            Assert.Equal(total, Amount(Device.Find<TextView>("SendAmountTextView", AppHost.Find("NolCardHistoryRecyclerView")).Text));
        }

        private static void Dump(string title) => File.AppendAllText("/tmp/pay-debug.txt", $"==== {title}: {AppHost.Screen}\n{Device.Describe()}\n");

        /// <summary>The name/value rows of a shown list.</summary>
        private static Dictionary<string, string> Rows(string list) =>
            Device.VisibleViews(AppHost.Find(list)).OfType<ViewGroup>().Where(g => g.ChildCount > 1 && g.GetChildAt(0) is TextView && g.GetChildAt(1) is TextView)
                .GroupBy(g => ((TextView)g.GetChildAt(0)).Text).ToDictionary(r => r.Key, r => ((TextView)r.First().GetChildAt(1)).Text);

        private static decimal Amount(string text) => decimal.Parse(new string(text.Where(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.CultureInfo.InvariantCulture);

        private static string AccountNumber() => string.Concat(Enumerable.Range(0, 10).Select(_ => Random.Shared.Next(10)));

        private static decimal Balance()
        {
            var users = BelteZo.Base.Bootstrap.Container.Current.Resolve<BelteZo.Core.Services.Users.IUsersService>();
            return users.GetCardBalanceDetailsAsync(true, CancellationToken.None).Result.BalanceAmount;
        }

        /// <summary>Taps item <paramref name="n"/> of a shown list.</summary>
        private static void Pick(string list, int n)
        {
            Device.Click(((ViewGroup)AppHost.Find(list)).GetChildAt(n));
            Device.Settle();
        }

        /// <summary>Taps the item of a shown list that shows <paramref name="text"/>.</summary>
        private static void PickItemWith(string list, string text)
        {
            var items = (ViewGroup)AppHost.Find(list);
            Device.Click(Enumerable.Range(0, items.ChildCount).Select(items.GetChildAt).First(i => Device.Texts(i).Contains(text)));
            Device.Settle();
        }

        /// <summary>A tap that leads to or from a screen whose video plays on (it loops; the app does not settle there): waits for <paramref name="screen"/>.</summary>
        private static void ClickInto(string id, string screen)
        {
            Device.Click(AppHost.Find(id));
            Assert.True(Device.WaitFor(() => AppHost.Screen == screen), $"{screen} expected, {AppHost.Screen} shown");
        }

        /// <summary>The text fields of a shown list, in order.</summary>
        private static List<EditText> Fields(string list) =>
            Device.VisibleViews(AppHost.Find(list)).OfType<TextInputLayout>().Select(l => l.EditText).ToList();

        private static void TypeInto(EditText field, string text)
        {
            Device.Type(field, text, clear: true);
            Device.Settle();
        }

        private static void EnterOtp()
        {
            Assert.Equal("OTPCodeActivity", AppHost.Screen);
            AppHost.Type("EditText", BackendHost.LastOtp(BackendHost.Phone));
            AppHost.Click("ContinueButton");
        }
    }
}
