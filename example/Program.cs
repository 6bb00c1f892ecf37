// The device's part and no more: starts the backend stand-in when nothing answers at the app's API
// host, creates the app's Application on the Android stand-in, launches its launcher activity, and
// then takes one command per line on standard input (piped input works), printing each screen change.
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Api;

const string Help = "commands: screen | type <id> <text> | click <id or text> | pick <list-id> <n> | dialog <button text> | web <field>=<value> ... | submit | back | quit";

// BELTEZO_TRACE=1 shows what the app reports to its monitoring (errors, events) on the console.
var trace = Environment.GetEnvironmentVariable("BELTEZO_TRACE") == "1";
if (trace)
    Trace.Listeners.Add(new ConsoleTraceListener());
// BELTEZO_FINGERPRINT=1 makes the phone one with an enrolled fingerprint whose prompt is accepted.
Device.Fingerprint = Environment.GetEnvironmentVariable("BELTEZO_FINGERPRINT") == "1";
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
                Device.Type(Device.Find<Google.Android.Material.TextField.TextInputLayout>(words[1])?.EditText ?? Find<EditText>(words[1]), words.Length > 2 ? words[2] : string.Empty, clear: true);
                break;
            case "click":
                Device.Click(Find<View>(line.Trim()[6..]));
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
}

// A view by id name, else a shown text view whose text is the argument.
T Find<T>(string name) where T : View =>
    Device.Find<T>(name)
    ?? Device.VisibleViews().OfType<TextView>().FirstOrDefault(t => string.Equals(t.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase)) as T
    ?? throw new ArgumentException($"no view '{name}' on this screen");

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
        default:
            ((ViewGroup)list).GetChildAt(n).PerformClick();
            break;
    }
});

WebForm WebForm() => Device.VisibleViews().OfType<WebView>().First().Forms.First();

// Runs the built backend stand-in (stubs/Backend) as its own process unless something answers at the host.
static void StartBackendIfNeeded(string host)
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
    backend.OutputDataReceived += (_, e) => { if (e.Data != null) Console.WriteLine("[backend] " + e.Data); };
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
