// Stand-in for the Android platform (Java.Interop): JNI peer plumbing as plain no-ops, there is no JVM.
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public enum JniObjectReferenceType
    {
        Invalid = 0,
        Local = 1,
        Global = 2,
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid)
        {
            Handle = handle;
            Type = type;
        }

        public IntPtr Handle { get; }
        public JniObjectReferenceType Type { get; }
        public bool IsValid => Handle != IntPtr.Zero;

        /// <summary>
        /// Only clears the struct; Java.Interop also deletes the local or global JNI reference it
        /// held.
        /// </summary>
        public static void Dispose(ref JniObjectReference reference)
        {
            reference = default;
        }
    }

    /// <summary>One JNI call argument (unmanaged, as it lives on the stack).</summary>
    public struct JniArgumentValue
    {
        /// <summary>
        /// Three separate fields, with a float widened into the double one, where Java.Interop
        /// overlays every kind in one eight-byte union with its own float member.
        /// </summary>
        readonly long _j;
        readonly double _d;
        readonly IntPtr _l;

        public JniArgumentValue(bool value) { _j = value ? 1 : 0; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(sbyte value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(char value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(short value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(int value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(long value) { _j = value; _d = 0; _l = IntPtr.Zero; }
        public JniArgumentValue(float value) { _j = 0; _d = value; _l = IntPtr.Zero; }
        public JniArgumentValue(double value) { _j = 0; _d = value; _l = IntPtr.Zero; }
        public JniArgumentValue(IntPtr value) { _j = 0; _d = 0; _l = value; }
        public JniArgumentValue(JniObjectReference value) { _j = 0; _d = 0; _l = value.Handle; }
        public JniArgumentValue(IJavaPeerable value) { _j = 0; _d = 0; _l = value?.PeerReference.Handle ?? IntPtr.Zero; }
    }

    public sealed class JniType
    {
        /// <summary>
        /// Always the invalid default reference; the Java.Interop JniType holds a reference to the
        /// Java class.
        /// </summary>
        public JniObjectReference PeerReference => default;
        public string Name { get; internal set; }
    }

    /// <summary>Member table of a bound Java class. Invocations return default values: nothing runs on the Java side.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
            : this(jniPeerTypeName, managedPeerType, false)
        {
        }

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType { Name = jniPeerTypeName };
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods();
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers _members;
            internal JniInstanceMethods(JniPeerMembers members) { _members = members; }

            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => default;
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        }

        public sealed class JniStaticMethods
        {
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
        }

        public sealed class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, int value) { }
            public void SetValue(string encodedMember, IJavaPeerable self, long value) { }
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => false;
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => 0;
        }

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember) => default;
            public bool GetBooleanValue(string encodedMember) => false;
            public int GetInt32Value(string encodedMember) => 0;
            public void SetValue(string encodedMember, JniObjectReference value) { }
        }
    }

    /// <summary>Adds/removes C# event handlers through a listener implementor, as generated binding events do.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = null;
            if (implementor == null || (impl = implementor.Target as TImplementor) == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(default);
                implementor = null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
        public string[] TypeParameters { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
