// Stand-in for the Android platform (Mono.Android): Android.Runtime interop types, plain no-ops without a JVM.
using System.Reflection;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.ReturnValue | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IntDefinitionAttribute : Attribute
    {
        public IntDefinitionAttribute(string constantMember) { ConstantMember = constantMember; }
        public string ConstantMember { get; }
    }

    /// <summary>Names the Resource class of an assembly; the stand-in finds layouts and values through it.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; set; }
        public bool IsApplication { get; set; }
    }

    /// <summary>Resource ids are fixed here: nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    /// <summary>JNI entry points. Without a JVM every call is a no-op that returns a default value.</summary>
    public static class JNIEnv
    {
        public static IntPtr Handle => IntPtr.Zero;
        public static IntPtr FindClass(string classname) => IntPtr.Zero;
        public static IntPtr FindClass(Type type) => IntPtr.Zero;
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static void DeleteGlobalRef(IntPtr jobject) { }
        /// <summary>
        /// Returns the handle it is given, where the platform returns a new global reference with
        /// its own value.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        /// <summary>
        /// Unlike the platform, which creates a java.lang.String in the JVM, this registers a
        /// managed Java.Lang.String and returns its registry handle. GetString turns that handle
        /// back into text and ignores the ownership argument.
        /// </summary>
        public static IntPtr NewString(string text) => JavaPeers.Add(new Java.Lang.String(text));
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => JavaPeers.Get(value)?.ToString();
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static IntPtr CreateInstance(Type type, string signature, params JValue[] parms) => IntPtr.Zero;
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { }
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => false;
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => 0;
        public static string GetClassNameFromInstance(IntPtr jobject) => JavaPeers.Get(jobject)?.Class.Name;
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { }
        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
        public static void RegisterJniNatives(IntPtr typeName_ptr, int typeName_len, IntPtr jniClass, IntPtr methods_ptr, int methods_len) { }

        // arrays live on this side: the handle of an array finds the same .NET array again
        public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : new Android.OS.JavaObjectWrapper(array).Handle;
        public static T[] GetArray<T>(IntPtr array_ptr) => (JavaPeers.Get(array_ptr) as Android.OS.JavaObjectWrapper)?.Value as T[];
        public static object GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => (JavaPeers.Get(array_ptr) as Android.OS.JavaObjectWrapper)?.Value as System.Array;

        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            if (GetArray<T>(dest) is T[] target)
                System.Array.Copy(src, target, Math.Min(src.Length, target.Length));
        }

        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            if (GetArray<T>(src) is T[] source && !ReferenceEquals(source, dest))
                System.Array.Copy(source, dest, Math.Min(source.Length, dest.Length));
        }
    }

    /// <summary>One JNI call argument (unmanaged, as it lives on the stack).</summary>
    public struct JValue
    {
        public static JValue Zero = default;
        /// <summary>
        /// Unlike the platform JValue, whose fields overlap in one 8-byte slot, these three fields
        /// sit side by side, so the struct is larger and a float is held widened to double.
        /// </summary>
        readonly long _j;
        readonly double _d;
        readonly IntPtr _l;

        public JValue(bool value) { _j = value ? 1 : 0; _d = 0; _l = IntPtr.Zero; }
        public JValue(int value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JValue(long value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JValue(float value) { _j = 0; _d = value; _l = IntPtr.Zero; }
        public JValue(double value) { _j = 0; _d = value; _l = IntPtr.Zero; }
        public JValue(IntPtr value) { _j = 0; _d = 0; _l = value; }
        public JValue(IJavaObject value) { _j = 0; _d = 0; _l = value?.Handle ?? IntPtr.Zero; }
    }

    /// <summary>A .NET list passed where Java takes a java.util.List; the handle finds the same list again.</summary>
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class JavaList<T> : Java.Lang.Object, IList<T>
    {
        readonly List<T> _items;

        public JavaList() { _items = new List<T>(); }
        public JavaList(IEnumerable<T> items) { _items = new List<T>(items ?? Enumerable.Empty<T>()); }

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => JavaPeers.Get(handle) as IList<T>;

        public static IntPtr ToLocalJniHandle(IList<T> list)
            => list == null ? IntPtr.Zero : (list as Java.Lang.Object ?? new JavaList<T>(list)).Handle;

        public T this[int index] { get => _items[index]; set => _items[index] = value; }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(T item) => _items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public int IndexOf(T item) => _items.IndexOf(item);
        public void Insert(int index, T item) => _items.Insert(index, item);
        public bool Remove(T item) => _items.Remove(item);
        public void RemoveAt(int index) => _items.RemoveAt(index);
    }

    /// <summary>A .NET dictionary passed where Java takes a java.util.Map; the handle finds the same map again.</summary>
    [Register("java/util/HashMap", DoNotGenerateAcw = true)]
    public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        readonly Dictionary<K, V> _items;

        public JavaDictionary() { _items = new Dictionary<K, V>(); }
        public JavaDictionary(IDictionary<K, V> items) { _items = new Dictionary<K, V>(items ?? new Dictionary<K, V>()); }

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => JavaPeers.Get(handle) as IDictionary<K, V>;

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
            => dictionary == null ? IntPtr.Zero : (dictionary as Java.Lang.Object ?? new JavaDictionary<K, V>(dictionary)).Handle;

        public V this[K key] { get => _items[key]; set => _items[key] = value; }
        public ICollection<K> Keys => _items.Keys;
        public ICollection<V> Values => _items.Values;
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => _items.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => _items.Add(item.Key, item.Value);
        public void Clear() => _items.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((IDictionary<K, V>)_items).Contains(item);
        public bool ContainsKey(K key) => _items.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((IDictionary<K, V>)_items).CopyTo(array, arrayIndex);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public bool Remove(K key) => _items.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((IDictionary<K, V>)_items).Remove(item);
        public bool TryGetValue(K key, out V value) => _items.TryGetValue(key, out value);
    }

    /// <summary>Generated binding code wraps native callbacks with this; there is no native side here.</summary>
    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, where the platform returns a wrapper that passes any
        /// exception it throws on to the runtime.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>Peer members table of a bound Java class (no JVM behind it).</summary>
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }

        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType, isInterface)
        {
        }
    }

    /// <summary>Handle registry: every Java.Lang.Object gets a handle so GetObject can find its peer.</summary>
    internal static class JavaPeers
    {
        static long _next = 0x1000;
        static readonly Dictionary<IntPtr, WeakReference<Java.Lang.Object>> _peers = new Dictionary<IntPtr, WeakReference<Java.Lang.Object>>();

        internal static IntPtr Add(Java.Lang.Object peer)
        {
            var handle = new IntPtr(Interlocked.Increment(ref _next));
            lock (_peers)
                _peers[handle] = new WeakReference<Java.Lang.Object>(peer);
            return handle;
        }

        internal static void Remove(IntPtr handle)
        {
            lock (_peers)
                _peers.Remove(handle);
        }

        internal static Java.Lang.Object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (_peers)
                return _peers.TryGetValue(handle, out var weak) && weak.TryGetTarget(out var peer) ? peer : null;
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// This is a plain 'as' cast, so an instance not already of TResult gives null here. The
        /// platform instead makes a TResult wrapper for the same Java object, or throws when the
        /// Java object is not of that type.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return instance as TResult;
        }
    }
}
