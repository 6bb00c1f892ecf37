// Stand-in for the Android platform (Android.Views.LayoutInflater): builds view trees from the app's Resources/layout XML.
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Register("android/view/LayoutInflater", DoNotGenerateAcw = true)]
    public class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }

        internal static LayoutInflater For(Context context) => new LayoutInflater(context);

        public Context Context { get; }
        /// <summary>
        /// Both setters silently replace a factory already set, where Android throws
        /// IllegalStateException on a second set. On Android, setting Factory2 also sets Factory;
        /// here the two stay separate.
        /// </summary>
        public IFactory Factory { get; set; }
        public IFactory2 Factory2 { get; set; }

        /// <summary>
        /// Android throws AssertionError when no inflater service exists; this stub throws
        /// RuntimeException instead.
        /// </summary>
        public static LayoutInflater From(Context context)
            => context?.GetSystemService(Context.LayoutInflaterService) as LayoutInflater ?? throw new Java.Lang.RuntimeException("LayoutInflater not found.");

        public static LayoutInflater FromContext(Context context) => From(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var table = ResourceTable.For(Context);
            return new LayoutXml(this, table).Inflate(table.Layout(resource).Root, root, attachToRoot);
        }

        public View Inflate(XmlReader parser, ViewGroup root) => Inflate(parser, root, root != null);

        public View Inflate(XmlReader parser, ViewGroup root, bool attachToRoot)
            => new LayoutXml(this, ResourceTable.For(Context)).Inflate(XDocument.Load(parser).Root, root, attachToRoot);

        internal View CreateCustom(View parent, string name, AttributeSetBase attrs)
        {
            var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs);
            if (view == null && Context is IFactory2 contextFactory)
                view = contextFactory.OnCreateView(parent, name, Context, attrs);
            return view;
        }

        [Register("android/view/LayoutInflater$Factory", "", "Android.Views.LayoutInflater/IFactoryInvoker")]
        public interface IFactory : IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        [Register("android/view/LayoutInflater$Factory2", "", "Android.Views.LayoutInflater/IFactory2Invoker")]
        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }

    /// <summary>Base of the stand-in's attribute sets (a layout element's attributes).</summary>
    public abstract class AttributeSetBase : Java.Lang.Object, IAttributeSet
    {
        public abstract int AttributeCount { get; }
        public abstract string GetAttributeName(int index);
        public abstract string GetAttributeValue(int index);
        public abstract string GetAttributeValue(string @namespace, string name);
        public virtual string IdAttribute => GetAttributeValue(LayoutXml.AndroidNs, "id");
        public virtual string ClassAttribute => GetAttributeValue(null, "class");
        /// <summary>
        /// Always 0 in this stub; Android returns the resource id given in the element's style
        /// attribute.
        /// </summary>
        public virtual int StyleAttribute => 0;
        public virtual string PositionDescription => "";
        public int GetAttributeNameResource(int index) => 0;
        public bool GetAttributeBooleanValue(string @namespace, string attribute, bool defaultValue) => GetAttributeValue(@namespace, attribute) is string v && bool.TryParse(v, out var b) ? b : defaultValue;
        public int GetAttributeIntValue(string @namespace, string attribute, int defaultValue) => GetAttributeValue(@namespace, attribute) is string v && int.TryParse(v, out var i) ? i : defaultValue;
        public float GetAttributeFloatValue(string @namespace, string attribute, float defaultValue) => GetAttributeValue(@namespace, attribute) is string v && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public virtual int GetAttributeResourceValue(string @namespace, string attribute, int defaultValue) => defaultValue;
        public int GetAttributeUnsignedIntValue(string @namespace, string attribute, int defaultValue) => GetAttributeIntValue(@namespace, attribute, defaultValue);
    }

    /// <summary>Inflation of one layout document, element by element, as the platform inflater does.</summary>
    public sealed class LayoutXml
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        static readonly string[] _platformPrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        readonly LayoutInflater _inflater;
        readonly ResourceTable _table;

        internal LayoutXml(LayoutInflater inflater, ResourceTable table)
        {
            _inflater = inflater;
            _table = table;
        }

        Context Context => _inflater.Context;

        internal View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var view = CreateView(root, element, out var attrs);
            var layoutParams = root?.GenerateLayoutParams(attrs);
            if (root != null && !attachToRoot)
                view.LayoutParameters = layoutParams;
            InflateChildren(element, view);
            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, layoutParams);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement element, View parent)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                // Android makes the parent request focus for requestFocus and sets the parent's
                // tag for tag. This stub drops both elements without effect.
                if (name == "requestFocus" || name == "tag")
                    continue;
                if (!(parent is ViewGroup group))
                    throw new InflateException(Where(child) + parent.GetType().Name + " cannot hold child views");
                if (name == "include")
                {
                    Include(child, group);
                    continue;
                }
                var view = CreateView(group, child, out var attrs);
                var layoutParams = group.GenerateLayoutParams(attrs);
                InflateChildren(child, view);
                view.FinishInflate();
                group.AddView(view, layoutParams);
            }
        }

        void Include(XElement include, ViewGroup parent)
        {
            var layout = (string)include.Attribute("layout") ?? throw new InflateException(Where(include) + "<include> needs a layout attribute");
            var id = _table.IdOf("layout", layout.Substring(layout.IndexOf('/') + 1), false);
            var root = _table.Layout(id).Root;
            if (root.Name.LocalName == "merge")
            {
                InflateChildren(root, parent);
                return;
            }
            var view = CreateView(parent, root, out var attrs);
            var includeAttrs = new AttributeSet(include, Context, _table);
            // Android tries the include element's attributes first and falls back to the included
            // root's only when that fails. Here the include's attributes are used only when they
            // have android:layout_width.
            var layoutParams = parent.GenerateLayoutParams(includeAttrs.Get("layout_width") != null ? includeAttrs : attrs);
            InflateChildren(root, view);
            view.FinishInflate();
            if (includeAttrs.Get("id") != null)
                view.Id = includeAttrs.ViewId;
            if (includeAttrs.Get("visibility") is string visibility)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            parent.AddView(view, layoutParams);
        }

        View CreateView(View parent, XElement element, out AttributeSet attrs)
        {
            attrs = new AttributeSet(element, Context, _table);
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var custom = _inflater.CreateCustom(parent, name, attrs);
            if (custom != null)
                return custom;
            if (name == "fragment")
                throw new InflateException(Where(element) + "<fragment> needs a FragmentActivity to inflate it");
            var type = ResolveType(name) ?? throw new InflateException(Where(element) + "Error inflating class " + name);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            try
            {
                if (ctor != null)
                    return (View)ctor.Invoke(new object[] { Context, attrs });
                // Android requires the (Context, AttributeSet) constructor and fails without it.
                // This stub falls back to a (Context) constructor, so such a view is built without
                // its layout attributes.
                ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Context) }, null)
                    ?? throw new InflateException(Where(element) + "Error inflating class " + name + ": no (Context, IAttributeSet) constructor");
                return (View)ctor.Invoke(new object[] { Context });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException(Where(element) + "Error inflating class " + name + ": " + e.InnerException?.Message, e.InnerException);
            }
        }

        string Where(XElement element) => "Binary XML file line #" + ((IXmlLineInfo)element).LineNumber + ": ";

        /// <summary>Short names are platform widgets; dotted names are Java names (from [Register]) or C# full names.</summary>
        internal Type ResolveType(string name)
        {
            lock (_types)
            {
                if (_types.TryGetValue(name, out var known))
                    return known;
                Type type = null;
                var assemblies = Assemblies();
                if (!name.Contains('.'))
                    type = _platformPrefixes.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
                else
                {
                    type = assemblies.SelectMany(SafeTypes)
                        .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && t.GetCustomAttribute<RegisterAttribute>(false)?.Name?.Replace('/', '.').Replace('$', '.') == name)
                        ?? assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
                }
                _types[name] = type;
                return type;
            }
        }

        List<Assembly> Assemblies()
        {
            var list = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            foreach (var reference in _table.Assembly.GetReferencedAssemblies())
            {
                if (list.Any(a => a.GetName().Name == reference.Name))
                    continue;
                try { list.Add(Assembly.Load(reference)); }
                catch (Exception) { }
            }
            return list;
        }

        static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>The attributes of one layout element; values are resolved against the app's resources.</summary>
        public sealed class AttributeSet : AttributeSetBase
        {
            readonly XElement _element;
            readonly Context _context;
            readonly ResourceTable _table;
            readonly List<XAttribute> _attributes;

            internal AttributeSet(XElement element, Context context, ResourceTable table)
            {
                _element = element;
                _context = context;
                _table = table;
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            }

            public override int AttributeCount => _attributes.Count;
            public override string GetAttributeName(int index) => _attributes[index].Name.LocalName;
            public override string GetAttributeValue(int index) => _attributes[index].Value;
            public override string PositionDescription => "line " + ((IXmlLineInfo)_element).LineNumber;

            public override string GetAttributeValue(string @namespace, string name)
                => (@namespace == null ? _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.Namespace == XNamespace.None) ?? Find(name)
                    : _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == @namespace))?.Value;

            public override int GetAttributeResourceValue(string @namespace, string attribute, int defaultValue)
            {
                var value = GetAttributeValue(@namespace, attribute);
                // A platform reference (@android:) gives defaultValue here, while Android returns
                // the platform resource id.
                if (value == null || !value.StartsWith("@") || value.StartsWith("@android:"))
                    return defaultValue;
                var slash = value.IndexOf('/');
                var id = _table.IdOf(value.Substring(1, slash - 1).TrimStart('+'), value.Substring(slash + 1), false);
                return id == 0 ? defaultValue : id;
            }

            XAttribute Find(string name)
                => _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == AndroidNs)
                    ?? _attributes.FirstOrDefault(a => a.Name.LocalName == name);

            /// <summary>The android:name attribute (what platform views read).</summary>
            internal string Get(string name) => _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == AndroidNs)?.Value;

            internal Resources Resources => Resources.For(_table);

            internal int ViewId
            {
                get
                {
                    var id = Get("id");
                    if (id == null)
                        return View.NoId;
                    if (id.StartsWith("@android:id/"))
                        return Android.Content.Res.Platform.IdOf(id.Substring("@android:id/".Length));
                    return _table.IdOf("id", id.Substring(id.IndexOf('/') + 1), true);
                }
            }

            /// <summary>A literal text or a @string/ reference, resolved.</summary>
            internal string Text(string value)
            {
                if (value == null)
                    return null;
                if (value.StartsWith("@string/") || value.StartsWith("@android:"))
                    return Android.Content.Res.Resources.UnescapeString(Resources.Resolve("string", value) ?? "");
                return value.Replace("\\n", "\n").Replace("\\'", "'");
            }

            /// <summary>A layout size in pixels; sizes the stand-in cannot resolve (theme attributes…) count as not given.</summary>
            internal int? Size(string name)
            {
                var value = Get(name);
                if (value == null)
                    return null;
                if (value == "match_parent" || value == "fill_parent")
                    return ViewGroup.LayoutParams.MatchParent;
                if (value == "wrap_content")
                    return ViewGroup.LayoutParams.WrapContent;
                try
                {
                    return (int)Resources.ToPixels(Resources.Resolve("dimen", value));
                }
                catch (Resources.NotFoundException)
                {
                    return null;
                }
            }
        }
    }

    [Register("android/view/InflateException", DoNotGenerateAcw = true)]
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
        /// <summary>
        /// The inner exception is only appended to the message and not kept as the cause, unlike
        /// Java's InflateException(String, Throwable).
        /// </summary>
        public InflateException(string message, Exception inner) : base(message + (inner == null ? "" : ": " + inner)) { }
    }
}
