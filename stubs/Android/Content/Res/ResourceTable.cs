// Stand-in for the Android platform (resource lookup): maps the app's Resource class and embedded Resources/ XML.
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    /// <summary>
    /// The resources of one assembly: ids and names from the nested classes of its Resource class (named by
    /// its ResourceDesignerAttribute), values and layouts from its embedded "Resources/..." files.
    /// </summary>
    internal sealed class ResourceTable
    {
        static readonly Dictionary<Assembly, ResourceTable> _tables = new Dictionary<Assembly, ResourceTable>();
        static readonly Dictionary<string, string> _kinds = new Dictionary<string, string>
        {
            ["Layout"] = "layout", ["Id"] = "id", ["Color"] = "color", ["String"] = "string", ["Dimension"] = "dimen",
            ["Drawable"] = "drawable", ["Style"] = "style", ["Integer"] = "integer", ["Font"] = "font", ["Animation"] = "anim",
            ["Mipmap"] = "mipmap", ["Array"] = "array", ["Boolean"] = "bool", ["Attribute"] = "attr", ["Xml"] = "xml",
            ["Raw"] = "raw", ["Menu"] = "menu", ["Animator"] = "animator", ["Plurals"] = "plurals", ["Transition"] = "transition",
            ["Interpolator"] = "interpolator", ["Navigation"] = "navigation"
        };
        /// <summary>
        /// Names the Resource class lacks get ids at run time here, counting up from 0x7f3f0001 and
        /// shared by every table, whereas on Android aapt fixes every id at build time.
        /// </summary>
        static int _nextId = 0x7f3f0000;

        readonly Dictionary<int, (string Kind, string Name)> _byId = new Dictionary<int, (string, string)>();
        readonly Dictionary<(string Kind, int Id), string> _byKindId = new Dictionary<(string, int), string>();
        readonly Dictionary<(string Kind, string Name), int> _byName = new Dictionary<(string, string), int>();
        readonly Dictionary<(string Kind, string Name), XElement> _values = new Dictionary<(string, string), XElement>();
        readonly Type _styleable;

        ResourceTable(Assembly assembly, Type resourceClass)
        {
            Assembly = assembly;
            if (resourceClass != null)
            {
                foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (nested.Name == "Styleable")
                        _styleable = nested;
                    if (!_kinds.TryGetValue(nested.Name, out var kind))
                        continue;
                    foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)field.GetValue(null);
                        _byId.TryAdd(id, (kind, field.Name));
                        _byKindId.TryAdd((kind, id), field.Name);
                        _byName.TryAdd((kind, field.Name), id);
                    }
                }
            }
            // Only the unqualified values folder is read, whereas Android also picks among
            // qualified folders such as values-night or values-fr by the device's configuration.
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/") && n.EndsWith(".xml")))
            {
                using var stream = assembly.GetManifestResourceStream(name);
                foreach (var element in XDocument.Load(stream).Root.Elements())
                {
                    var kind = element.Name.LocalName switch
                    {
                        "item" => (string)element.Attribute("type"),
                        "string-array" or "integer-array" => "array",
                        "declare-styleable" => null,
                        var other => other
                    };
                    var key = (string)element.Attribute("name");
                    if (kind != null && key != null)
                        _values[(kind, key.Replace('.', '_'))] = element;
                }
            }
        }

        public Assembly Assembly { get; }

        /// <summary>The table of the context's own assembly, else of its base context, else of the application.</summary>
        public static ResourceTable For(Context context)
        {
            for (var c = context; c != null; c = (c as ContextWrapper)?.BaseContext)
            {
                var own = ForAssembly(c.GetType().Assembly);
                if (own != null)
                    return own;
            }
            var app = Android.App.Application.Context;
            if (app != null && app != context)
            {
                var table = ForAssembly(app.GetType().Assembly);
                if (table != null)
                    return table;
            }
            return Application;
        }

        /// <summary>The table of the (first) assembly marked IsApplication.</summary>
        public static ResourceTable Application
        {
            get
            {
                var app = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => !a.IsDynamic && a.GetCustomAttributes<ResourceDesignerAttribute>().Any(d => d.IsApplication));
                return (app == null ? null : ForAssembly(app)) ?? Empty;
            }
        }

        static readonly ResourceTable Empty = new ResourceTable(typeof(ResourceTable).Assembly, null);

        public static ResourceTable ForAssembly(Assembly assembly)
        {
            lock (_tables)
            {
                if (_tables.TryGetValue(assembly, out var table))
                    return table;
                var designer = assembly.IsDynamic ? null : assembly.GetCustomAttributes<ResourceDesignerAttribute>().FirstOrDefault();
                var type = designer == null ? null : assembly.GetType(designer.FullName);
                table = type == null ? null : new ResourceTable(assembly, type);
                _tables[assembly] = table;
                return table;
            }
        }

        public bool TryGetName(int id, out string kind, out string name)
        {
            if (_byId.TryGetValue(id, out var entry))
            {
                (kind, name) = entry;
                return true;
            }
            lock (Extra)
            {
                if (Extra.TryGetValue(id, out entry))
                {
                    (kind, name) = entry;
                    return true;
                }
            }
            kind = name = null;
            return false;
        }

        public string NameOf(int id, string expectedKind)
        {
            if (expectedKind != null && _byKindId.TryGetValue((expectedKind, id), out var known))
                return known;
            if (TryGetName(id, out var kind, out var name) && (expectedKind == null || kind == expectedKind))
                return name;
            throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + (expectedKind == null ? "" : " type " + expectedKind));
        }

        static readonly Dictionary<int, (string, string)> Extra = new Dictionary<int, (string, string)>();
        static readonly Dictionary<(string, string), int> ExtraByName = new Dictionary<(string, string), int>();

        /// <summary>The id of a name; a name the Resource class lacks (e.g. an @+id/ only in XML) gets a new id.</summary>
        public int IdOf(string kind, string name, bool create)
        {
            if (_byName.TryGetValue((kind, name), out var id))
                return id;
            lock (Extra)
            {
                if (ExtraByName.TryGetValue((kind, name), out id))
                    return id;
                if (!create)
                    return 0;
                id = ++_nextId;
                Extra[id] = (kind, name);
                ExtraByName[(kind, name)] = id;
                return id;
            }
        }

        public XElement Value(string kind, string name)
        {
            if (_values.TryGetValue((kind, name), out var value))
                return value;
            throw new Resources.NotFoundException("No " + kind + " resource named " + name);
        }

        public bool HasValue(string kind, string name) => _values.ContainsKey((kind, name));

        public XDocument Layout(int id)
        {
            var name = NameOf(id, "layout");
            var file = FileName("layout", name);
            // Only Resources/layout/ is searched, whereas Android picks a qualified variant such
            // as layout-land when the configuration matches.
            using var stream = Assembly.GetManifestResourceStream("Resources/layout/" + file + ".xml")
                ?? throw new Resources.NotFoundException("Layout resource ID #0x" + id.ToString("x") + " (" + name + ") has no Resources/layout/" + file + ".xml");
            return XDocument.Load(stream, LoadOptions.SetLineInfo);
        }

        /// <summary>
        /// The file of a resource name: lower case (aapt takes no other); a name apart from another of its kind only in
        /// case (MoneyTransferDetails, moneytransferdetails) parts its words with "_" (money_transfer_details).
        /// </summary>
        string FileName(string kind, string name)
        {
            var lower = name.ToLowerInvariant();
            return lower == name || !_byName.ContainsKey((kind, lower)) ? lower : Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", "_").ToLowerInvariant();
        }

        public Stream Open(string folder, string name)
        {
            // File names are lower case (aapt takes no other), while the Resource class keeps the code's names.
            name = name.ToLowerInvariant();
            var prefix = "Resources/" + folder + "/" + name + ".";
            // The first embedded file with that name and any extension is taken, whereas Android
            // chooses among qualified folders and densities.
            var file = Assembly.GetManifestResourceNames().FirstOrDefault(n => n.StartsWith(prefix) || n == "Resources/" + folder + "/" + name);
            return file == null ? null : Assembly.GetManifestResourceStream(file);
        }

        /// <summary>The attribute names of a styleable array, read from the Styleable class fields ("Name_attr" = index).</summary>
        public string[] StyleableNames(int[] attrs)
        {
            var names = new string[attrs.Length];
            for (var i = 0; i < attrs.Length; i++)
                names[i] = TryGetName(attrs[i], out var kind, out var n) && kind == "attr" ? n : Platform.AttributeName(attrs[i]);
            if (_styleable == null || names.All(n => n != null))
                return names;
            var array = _styleable.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), attrs) || (f.FieldType == typeof(int[]) && ((int[])f.GetValue(null)).SequenceEqual(attrs)));
            if (array == null)
                return names;
            foreach (var field in _styleable.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(int) && f.Name.StartsWith(array.Name + "_")))
            {
                var index = (int)field.GetValue(null);
                var attr = field.Name.Substring(array.Name.Length + 1);
                if (attr.StartsWith("android_"))
                    attr = attr.Substring("android_".Length);
                if (index >= 0 && index < names.Length && names[index] == null)
                    names[index] = attr;
            }
            return names;
        }
    }

    /// <summary>The few platform (android:) resources the app names.</summary>
    internal static class Platform
    {
        public static string AttributeName(int id)
        {
            foreach (var field in typeof(Android.Resource.Attribute).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (field.FieldType == typeof(int) && (int)field.GetValue(null) == id)
                    return char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1);
            return null;
        }

        public static int IdOf(string name)
        {
            foreach (var field in typeof(Android.Resource.Id).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (string.Equals(field.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))
                    return (int)field.GetValue(null);
            return 0;
        }

        public static string IdName(int id)
        {
            foreach (var field in typeof(Android.Resource.Id).GetFields(BindingFlags.Public | BindingFlags.Static))
                if ((int)field.GetValue(null) == id)
                    return field.Name;
            return null;
        }
    }
}
