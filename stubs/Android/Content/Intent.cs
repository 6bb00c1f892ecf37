// Stand-in for the Android platform (Android.Content): Intent, extras and component names.
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ExcludeFromRecents = 0x00800000,
        ReorderToFront = 0x00020000,
        ClearTask = 0x00008000,
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        Bundle _extras;
        readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Context packageContext, Java.Lang.Class cls) : this(packageContext, cls.Type) { }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(packageContext, type) { Action = action; Data = uri; }

        public Intent(Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            // Package is not copied here, whereas Android's copy constructor keeps it.
            Type = o.Type;
            Component = o.Component;
            Flags = o.Flags;
            _categories.AddRange(o._categories);
            if (o._extras != null)
                _extras = new Bundle(o._extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public ICollection<string> Categories => _categories;
        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        Bundle Bag => _extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtras(Bundle extras) { Bag.PutAll(extras); return this; }
        public Intent PutExtras(Intent src) { if (src._extras != null) Bag.PutAll(src._extras); return this; }

        public Intent PutExtra(string name, string value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, int value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, long value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, double value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, float value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Bag.Set(name, value); return this; }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { Bag.Set(name, value); return this; }
        /// <summary>
        /// The value is kept as a plain string here, losing any styling, whereas Android stores the
        /// CharSequence itself.
        /// </summary>
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { Bag.Set(name, value?.ToString()); return this; }

        public string GetStringExtra(string name) => _extras?.Read<string>(name, null);

        /// <summary>The app's activity this intent starts (null for intents no app activity handles).</summary>
        public Android.Content.PM.ActivityInfo ResolveActivityInfo(Android.Content.PM.PackageManager pm, Android.Content.PM.PackageInfoFlags flags)
            => Component?.Type != null ? new Android.Content.PM.ActivityInfo { Name = Component.ClassName } : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Bag.Set(ExtraIntent, target);
            chooser.Bag.Set(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") + (Component != null ? "cmp=" + Component.ClassName + " " : "") + (_extras != null ? "extras=" + _extras : "") + "}";
    }

    [Register("android/content/ComponentName", DoNotGenerateAcw = true)]
    public sealed class ComponentName : Java.Lang.Object, IParcelable
    {
        public ComponentName(Context context, Type type)
        {
            // The context is not read here and the package is always the device's package name,
            // whereas Android asks the context for it.
            PackageName = Android.Host.Device.PackageName;
            Type = type;
            // ClassName is the .NET full name here, whereas on Xamarin.Android it is the Java name
            // of the type's generated class.
            ClassName = type.FullName;
        }

        public ComponentName(Context context, Java.Lang.Class cls) : this(context, cls.Type) { }

        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        internal Type Type { get; }
        public string PackageName { get; }
        public string ClassName { get; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }
}
