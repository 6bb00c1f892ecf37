// Stand-in for the Android platform (Java.Util): the Java utility types the app names.
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Locale", DoNotGenerateAcw = true)]
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }

        public Locale(string language, string country)
        {
            // Language and country are kept exactly as given, whereas Java lowercases the language
            // and uppercases the country, so Locale("EN", "us") here is not equal to Locale("en",
            // "US").
            Language = language ?? "";
            Country = country ?? "";
        }

        public string Language { get; }
        public string Country { get; }
        public string DisplayName => Culture.DisplayName;

        CultureInfo Culture
        {
            get
            {
                try { return new CultureInfo(Country.Length > 0 ? Language + "-" + Country : Language); }
                catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }

        /// <summary>
        /// Root gives an empty tag here; Java's toLanguageTag gives "und" for it.
        /// </summary>
        public string ToLanguageTag() => Country.Length > 0 ? Language + "-" + Country : Language;

        static Locale _default = FromCulture(CultureInfo.CurrentCulture);
        public static Locale Default { get => _default; set => _default = value; }
        public static Locale English { get; } = new Locale("en");
        public static Locale Root { get; } = new Locale("");

        static Locale FromCulture(CultureInfo culture)
        {
            var parts = culture.Name.Split('-');
            return new Locale(parts[0].Length == 0 ? "en" : parts[0], parts.Length > 1 ? parts[^1] : "");
        }

        public override bool Equals(Java.Lang.Object obj) => obj is Locale l && l.Language == Language && l.Country == Country;
        public override int GetHashCode() => ToLanguageTag().GetHashCode();
        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
    }
}

namespace Java.Util.Concurrent
{
    [Register("java/util/concurrent/Executor", "", "Java.Util.Concurrent.IExecutorInvoker")]
    public interface IExecutor : IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }

    [Register("java/util/concurrent/Future", "", "Java.Util.Concurrent.IFutureInvoker")]
    public interface IFuture : IJavaObject
    {
        bool IsCancelled { get; }
        bool IsDone { get; }
        bool Cancel(bool mayInterruptIfRunning);
        Java.Lang.Object Get();
    }
}
