/*
 * A minimal activity inflates its layout, looks up its views by id and attaches a click handler
 * that writes a greeting. The test launches it through Device, types a name, clicks and checks
 * both the hint and the result. Dispose resets Device after each test, so the next test starts
 * with no activity running.
 */
using Android.App;
using Android.Host;
using Android.OS;
using Android.Widget;

namespace BelteZo.Tests.AndroidPlatform
{
    public class GreetActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_greet);
            var name = FindViewById<EditText>(Resource.Id.name_edit);
            var result = FindViewById<TextView>(Resource.Id.result_text);
            FindViewById<Button>(Resource.Id.greet_button).Click += (s, e) =>
            {
                // The greeting resource is formatted with the typed name; typing "Ana" gives
                // "Hello Ana". The result view only holds this text after a click.
                result.Text = GetString(Resource.String.greeting, name.Text);
                result.Visibility = Android.Views.ViewStates.Visible;
            };
        }
    }

    public class AndroidStandInTests : IDisposable
    {
        public void Dispose() => Device.Reset();

        [Fact]
        public void An_activity_inflates_its_layout_and_a_click_runs_its_handler()
        {
            var activity = Device.Launch(typeof(GreetActivity));

            Assert.Equal("Your name", Device.Find<EditText>("name_edit").Hint);
            Device.Type(Device.Find<EditText>("name_edit"), "Ana");
            Device.Click(Device.Find<Button>("greet_button"));

            Assert.Same(activity, Device.CurrentActivity);
            Assert.Equal("Hello Ana", Device.Find<TextView>("result_text").Text);
        }
    }
}
