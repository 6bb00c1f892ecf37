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
