// Stand-in for the Android platform (Android.App attributes): manifest attributes, kept so the host can read them.
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public bool ExcludeFromRecents { get; set; }
        public string TaskAffinity { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string[] DataHosts { get; set; }
        public bool AutoVerify { get; set; }
        public int Priority { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesPermissionAttribute : Attribute
    {
        public UsesPermissionAttribute() { }
        public UsesPermissionAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }
}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// Only these five orientations are named here; Android's ActivityInfo also defines Behind (3)
    /// through FullUser (13), which have no member in this enum.
    /// </summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Locked = 14
    }

    /// <summary>
    /// Only some of Android's configuration flags are present; Mcc, Mnc, Touchscreen, Keyboard,
    /// KeyboardHidden, ScreenLayout and SmallestScreenSize, which the platform defines, have no
    /// member here.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Locale = 4,
        Navigation = 64,
        Orientation = 128,
        UiMode = 512,
        ScreenSize = 1024,
        Density = 4096,
        LayoutDirection = 8192,
        FontScale = 1073741824
    }
}
