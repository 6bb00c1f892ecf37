// The device's part and no more: starts the backend stand-in when nothing answers at the app's API
// host, creates the app's Application on the Android stand-in, launches its launcher activity, and
// then takes one command per line on standard input (piped input works), printing each screen change.
using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using BelteZo.Api;

const string Help = "commands: screen | type <id> <text> | otp <id> | click <id or text> | pick <list-or-pager-id> <n> | dialog <button text> | web <field>=<value> ... | submit | link <text> | date <yyyy-mm-dd> | wait <seconds> | open <url> | push <key>=<value> ... | back | quit; <id>[n] is the n-th shown view with that id, from 0";

// BELTEZO_TRACE=1 shows what the app reports to its monitoring (errors, events) on the console.
var trace = Environment.GetEnvironmentVariable("BELTEZO_TRACE") == "1";
if (trace)
    Trace.Listeners.Add(new ConsoleTraceListener());
// BELTEZO_FINGERPRINT=1 makes the phone one with an enrolled fingerprint whose prompt is accepted.
Device.Fingerprint = Environment.GetEnvironmentVariable("BELTEZO_FINGERPRINT") == "1";
// The code of the last SMS the backend stand-in sent, which the phone's keyboard offers to fill in.
string smsCode = null;
StartBackendIfNeeded(ApiConfigurationManager.Environment["Host"]);
Device.StartApplication<BelteZo.Droid.Application>();
Device.Launch(Device.LauncherActivity);
var shown = Settle(null);
Console.WriteLine(Help);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith('#'))
        continue;
    Console.WriteLine("> " + line.Trim());
    try
    {
        switch (words[0])
        {
            case "quit":
                return;
            case "screen":
                Print();
                continue;
            case "type":
                Device.Type(Field(words[1]), words.Length > 2 ? words[2] : string.Empty, clear: true);
                break;
            case "otp":
                Device.Type(Field(words[1]), smsCode ?? throw new InvalidOperationException("no SMS came"), clear: true);
                break;
            case "click":
                // A text no view has: the link inside a text (a clickable span) that covers it.
                var target = line.Trim()[6..];
                if (Find<View>(target, orNull: true) is View view)
                    Device.Click(view);
                else if (!Device.ClickSpan(target))
                    throw new ArgumentException($"no view or link '{target}' on this screen");
                break;
            case "pick":
                Pick(Find<View>(words[1]), int.Parse(words[2]));
                break;
            case "dialog":
                Device.Click(Device.VisibleViews().OfType<Button>().First(b => string.Equals(b.Text, line.Trim()[7..], StringComparison.OrdinalIgnoreCase)));
                break;
            case "web":
                foreach (var pair in line.Trim()[4..].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    WebForm().Set(pair[..pair.IndexOf('=')], pair[(pair.IndexOf('=') + 1)..]);
                continue;
            case "submit":
                Device.Run(() => WebForm().Submit());
                break;
            case "link":
                var web = Device.VisibleViews().OfType<WebView>().First();
                Device.Run(() => web.Navigate(web.Links.First(l => string.Equals(l.Text, line.Trim()[5..], StringComparison.OrdinalIgnoreCase)).Href));
                break;
            case "date":
                var date = DateTime.ParseExact(words[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                Device.Run(() => Device.VisibleViews().OfType<DatePicker>().First().UpdateDate(date.Year, date.Month - 1, date.Day));
                break;
            case "wait":
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
                break;
            case "open":
                // As another app opens a link: ACTION_VIEW in a new task.
                Device.Run(() => Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(words[1])).AddFlags(ActivityFlags.NewTask)));
                break;
            case "push":
                // A value runs up to the next " key=".
                Push(System.Text.RegularExpressions.Regex.Split(line.Trim()[5..].Trim(), @"\s+(?=[^\s=]+=)"));
                break;
            case "back":
                Device.Back();
                break;
            default:
                Console.WriteLine(Help);
                continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + (trace ? e.ToString() : e.GetBaseException().Message));
    }
    shown = Settle(shown);
}

// Waits until the app is quiet, then prints the screen when another activity or window is in front.
object Settle(object before)
{
    try
    {
        Device.Settle();
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + (trace ? e.ToString() : e.GetBaseException().Message));
    }
    var top = Top();
    if (!ReferenceEquals(top, before))
        Print();
    return top;
}

object Top() => (object)Device.Windows.LastOrDefault() ?? Device.CurrentActivity;

void Print()
{
    Console.WriteLine("== " + Top()?.GetType().Name);
    Console.WriteLine(Device.Describe());
    foreach (var toast in Device.Toasts)
        Console.WriteLine("toast: " + toast);
    foreach (var notification in Device.Notifications)
        Console.WriteLine("notification: " + notification.Notification);
}

// A shown view by id name, else a shown text view whose text is the argument; "name[n]" is the n-th (from 0) of them.
T Find<T>(string name, bool orNull = false) where T : View
{
    var n = 0;
    var at = name.EndsWith(']') ? name.LastIndexOf('[') : -1;
    var key = at > 0 && int.TryParse(name[(at + 1)..^1], out n) ? name[..at] : name;
    return Device.VisibleViews().Where(v => Device.IdName(v.Id, v.Context) == key).ElementAtOrDefault(n) as T
        ?? Device.VisibleViews().OfType<TextView>().Where(t => string.Equals(t.Text?.Trim(), key, StringComparison.OrdinalIgnoreCase)).ElementAtOrDefault(n) as T
        ?? (orNull ? null : throw new ArgumentException($"no view '{name}' on this screen"));
}

// A text field by id (or its layout's id).
EditText Field(string name) => Find<View>(name) is Google.Android.Material.TextField.TextInputLayout layout ? layout.EditText : Find<EditText>(name);

// Item n (from 0) of a list: a spinner selects it, a list or recycler view clicks its item view.
void Pick(View list, int n) => Device.Run(() =>
{
    switch (list)
    {
        case Spinner spinner:
            spinner.SetSelection(n);
            break;
        case ListView listView:
            listView.PerformItemClick(listView.GetChildAt(n), n, n);
            break;
        case RecyclerView recycler:
            recycler.GetChildAt(n).PerformClick();
            break;
        case ViewPager pager:
            pager.CurrentItem = n;
            break;
        default:
            ((ViewGroup)list).GetChildAt(n).PerformClick();
            break;
    }
});

WebForm WebForm() => Device.VisibleViews().OfType<WebView>().First().Forms.First();

// A push as Play services deliver it: MESSAGING_EVENT started on each service of the app that declares that action.
void Push(string[] pairs)
{
    const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
    var services = typeof(BelteZo.Droid.Application).Assembly.GetTypes()
        .Where(t => typeof(Service).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(MessagingEvent)));
    foreach (var service in services)
    {
        var intent = new Intent(Application.Context, service).SetAction(MessagingEvent);
        foreach (var pair in pairs)
            intent.PutExtra(pair[..pair.IndexOf('=')], pair[(pair.IndexOf('=') + 1)..]);
        Device.Run(() => Application.Context.StartService(intent));
    }
}

// Runs the built backend stand-in (stubs/Backend) as its own process unless something answers at the host.
void StartBackendIfNeeded(string host)
{
    var uri = new Uri(host);
    if (Answers(uri))
        return;
    var root = new DirectoryInfo(AppContext.BaseDirectory);
    while (root != null && !File.Exists(Path.Combine(root.FullName, "BelteZo.sln")))
        root = root.Parent;
    var configuration = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration;
    var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
    start.ArgumentList.Add(Path.Combine(root.FullName, "stubs", "Backend", "bin", configuration, "net10.0", "Backend.dll"));
    start.ArgumentList.Add("--urls");
    start.ArgumentList.Add(host);
    var backend = Process.Start(start);
    // Its console (one-time passwords, e-mails) goes on to ours, marked.
    backend.OutputDataReceived += (_, e) =>
    {
        if (e.Data == null)
            return;
        Console.WriteLine("[backend] " + e.Data);
        if (System.Text.RegularExpressions.Regex.Match(e.Data, @"^SMS to \S+: (\d+) ") is { Success: true } sms)
            smsCode = sms.Groups[1].Value;
    };
    backend.BeginOutputReadLine();
    AppDomain.CurrentDomain.ProcessExit += (_, _) => { if (!backend.HasExited) backend.Kill(); };
    for (var waited = 0; !Answers(uri); waited += 100)
    {
        if (waited > 30000 || backend.HasExited)
            throw new InvalidOperationException("the backend stand-in did not start on " + host);
        Thread.Sleep(100);
    }
}

static bool Answers(Uri uri)
{
    using var client = new TcpClient();
    try
    {
        return client.ConnectAsync(uri.Host, uri.Port).Wait(500) && client.Connected;
    }
    catch (AggregateException)
    {
        return false;
    }
}
