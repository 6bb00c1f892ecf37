using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BelteZo.Tests.Backend;

namespace BelteZo.Tests.App
{
    /// <summary>
    /// The app as a device runs it: <c>BelteZo.Droid.Application</c> created on the Android
    /// stand-in, its launcher activity started, against the backend stand-in; screens are driven
    /// by the ids of their views, as a person would tap and type.
    /// </summary>
    public static class AppHost
    {
        /// <summary>One phone for the whole run: the device id (android_id) survives reinstalls, so device binding knows it after the first sign-in.</summary>
        private static readonly string AndroidId = Guid.NewGuid().ToString("N").Substring(0, 16);

        /// <summary>A fresh install: new data folder, the application created and the launcher started, the <paramref name="language"/>th language chosen at the first start: the introductive page is in front.</summary>
        public static void Launch(int language = 0)
        {
            BackendHost.EnsureStarted();
            Device.Reset();
            var data = Path.Combine(Path.GetTempPath(), $"beltezo-tests-app-{Environment.ProcessId}-{Guid.NewGuid():N}");
            Environment.SetEnvironmentVariable("BELTEZO_DATA_DIR", data);
            Device.DataDirectory = Path.Combine(data, "device");
            Directory.CreateDirectory(Device.DataDirectory);
            File.WriteAllText(Path.Combine(Device.DataDirectory, "android_id"), AndroidId);
            Device.StartApplication<BelteZo.Droid.Application>();
            Device.Launch(Device.LauncherActivity);
            Device.Settle();
            Assert.Equal("SelectLanguageActivity", Screen);
            Device.Click(((ViewGroup)Find("selectLanguageRecyclerView")).GetChildAt(language));
            Device.Settle();
            Click("ContinueButton");
        }

        /// <summary>Launches, signs in as the seed user on the sign-in page and answers the ATM PIN prompt: the dashboard is in front.</summary>
        public static void SignedIn()
        {
            Launch();
            SignIn(BackendHost.Phone, BackendHost.Password);
            if (Screen == "SeeAtmPinNowActivity")
                Click("knowAtmPinButton");
            Assert.Equal("DashboardActivity", Screen);
        }

        /// <summary>From the introductive page: Login, then the web sign-in form.</summary>
        public static void SignIn(string phone, string password)
        {
            Click("ContinueButton");
            Assert.Equal("LoginActivity", Screen);
            var form = Device.VisibleViews().OfType<WebView>().Single().Forms.Single();
            form.Set("username", phone).Set("password", password);
            Device.Run(() => form.Submit());
            Device.Settle();
        }

        public static string Screen => Device.CurrentActivity?.GetType().Name;

        /// <summary>A shown view by its id name in the front window.</summary>
        public static View Find(string id) => Device.Find(id) ?? throw new InvalidOperationException($"no #{id} on {Screen}:\n{Device.Describe()}");

        public static string Text(string id) => ((TextView)Find(id)).Text;

        /// <summary>The signed-in user's card balance as the bank holds it.</summary>
        public static decimal Balance() =>
            BelteZo.Base.Bootstrap.Container.Current.Resolve<BelteZo.Core.Services.Users.IUsersService>().GetCardBalanceDetailsAsync(true, CancellationToken.None).Result.BalanceAmount;

        /// <summary>The number a shown amount holds ("AED 1,234.50" → 1234.50).</summary>
        public static decimal Amount(string text) =>
            decimal.Parse(new string(text.Where(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>The item (child view) of a shown list that shows <paramref name="text"/>.</summary>
        public static View Item(string list, string text)
        {
            var group = (ViewGroup)Find(list);
            return Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).FirstOrDefault(v => Device.Texts(v).Contains(text))
                ?? throw new InvalidOperationException($"no \"{text}\" in #{list}:\n{Device.Describe()}");
        }

        /// <summary>Taps the item of a shown list that shows <paramref name="text"/>.</summary>
        public static void Pick(string list, string text)
        {
            Device.Click(Item(list, text));
            Device.Settle();
        }

        public static void Click(string id)
        {
            Device.Click(Find(id));
            Device.Settle();
        }

        public static void Type(string id, string text)
        {
            Device.Type(Find(id) as EditText ?? ((Google.Android.Material.TextField.TextInputLayout)Find(id)).EditText, text, clear: true);
            Device.Settle();
        }
    }
}
