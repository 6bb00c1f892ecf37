// Stand-in for the Android platform (Java.Lang): Java's base classes as plain .NET objects.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>Base of every bound type. Each instance gets a handle so GetObject can find it again.</summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object()
        {
            Handle = JavaPeers.Add(this);
        }

        /// <summary>
        /// A zero handle, or one that already maps to a peer, is replaced by a new JavaPeers.Add
        /// handle; Xamarin.Android keeps the handle it is given.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle == IntPtr.Zero || JavaPeers.Get(handle) != null ? JavaPeers.Add(this) : handle;
        }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle, JniObjectReferenceType.Global);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        public Class Class => Class.FromType(GetType());

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            // the stand-in creates no Java object: keep the handle given at construction
            if (value != IntPtr.Zero)
                Handle = value;
        }

        /// <summary>
        /// A handle with no registered peer gives null here, unlike Xamarin.Android, which creates
        /// a managed wrapper for it.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => JavaPeers.Get(handle) as T;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => JavaPeers.Get(handle) as T;

        public void Dispose()
        {
            Dispose(true);
            if (Handle != IntPtr.Zero)
                JavaPeers.Remove(Handle);
            Handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Reference equality only; Xamarin.Android calls Java equals(), so two peers of equal Java
        /// objects compare equal there.
        /// </summary>
        public virtual bool Equals(Object obj) => ReferenceEquals(this, obj);
        public override bool Equals(object obj) => obj is Object o ? Equals(o) : false;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Uses the .NET type name; Xamarin.Android returns Java toString(), which by default shows
        /// the Java class name.
        /// </summary>
        public override string ToString() => GetType().FullName + "@" + GetHashCode().ToString("x");

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(float value) => new Float(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => ((Integer)value).IntValue();
        public static explicit operator long(Object value) => ((Long)value).LongValue();
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
        public static explicit operator double(Object value) => ((Double)value).DoubleValue();
    }

    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed class Class : Object
    {
        static readonly Dictionary<Type, Class> _classes = new Dictionary<Type, Class>();

        Class(Type type) { Type = type; }

        internal Type Type { get; }
        public string Name => (Type.GetCustomAttributes(typeof(RegisterAttribute), false).FirstOrDefault() as RegisterAttribute)?.Name?.Replace('/', '.') ?? Type.FullName;

        public static Class FromType(Type type)
        {
            lock (_classes)
            {
                if (!_classes.TryGetValue(type, out var cls))
                    _classes[type] = cls = new Class(type);
                return cls;
            }
        }

        public override string ToString() => "class " + Name;
    }

    [Register("java/lang/CharSequence", "", "Java.Lang.ICharSequenceInvoker")]
    public partial interface ICharSequence : IJavaObject, IJavaPeerable, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public static class ICharSequenceExtensions
    {
        public static string SubSequence(this ICharSequence self, int start, int end) => self.ToString().Substring(start, end - start);
    }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        readonly string _value;

        public String() : this(string.Empty) { }
        public String(string value) { _value = value ?? string.Empty; }

        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override bool Equals(Object obj) => obj is String s && s._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value;
    }

    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject, IJavaPeerable
    {
        void Run();
    }

    [Register("java/lang/Runnable", DoNotGenerateAcw = true)]
    public class Runnable : Object, IRunnable
    {
        readonly Action _handler;

        public Runnable(Action handler) { _handler = handler; }
        public Runnable(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual void Run() => _handler?.Invoke();
    }

    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        readonly Object _peer = new Object();

        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, Throwable cause) : base(message, cause) { }
        /// <summary>
        /// The message is the cause's Message alone; in Java it is cause.toString(), the cause's
        /// class name followed by its message.
        /// </summary>
        public Throwable(Throwable cause) : base(cause?.Message, cause) { }
        /// <summary>
        /// The handle is ignored and the message stays the .NET default; Xamarin.Android reads the
        /// message from the wrapped Java throwable.
        /// </summary>
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle => _peer.Handle;
        public JniObjectReference PeerReference => _peer.PeerReference;
        public virtual JniPeerMembers JniPeerMembers => _peer.JniPeerMembers;

        public void Dispose() => _peer.Dispose();
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, Throwable cause) : base(message, cause) { }
        public Exception(Throwable cause) : base(cause) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    [Register("java/lang/RuntimeException", DoNotGenerateAcw = true)]
    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, Throwable cause) : base(message, cause) { }
        public RuntimeException(Throwable cause) : base(cause) { }
        public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    [Register("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
        public IllegalStateException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    [Register("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
        public IllegalArgumentException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    [Register("java/lang/ClassNotFoundException", DoNotGenerateAcw = true)]
    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException() { }
        public ClassNotFoundException(string message) : base(message) { }
    }

    [Register("java/lang/Number", DoNotGenerateAcw = true)]
    public abstract class Number : Object
    {
        protected Number() { }
        protected Number(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract int IntValue();
        public abstract long LongValue();
        public abstract double DoubleValue();
        public virtual float FloatValue() => (float)DoubleValue();
    }

    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Number
    {
        public const int MaxValue = int.MaxValue;
        public const int MinValue = int.MinValue;
        readonly int _value;
        public Integer(int value) { _value = value; }
        public override int IntValue() => _value;
        public override long LongValue() => _value;
        public override double DoubleValue() => _value;
        public static Integer ValueOf(int value) => new Integer(value);
        public override bool Equals(Object obj) => obj is Integer i && i._value == _value;
        public override int GetHashCode() => _value;
        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Long", DoNotGenerateAcw = true)]
    public sealed class Long : Number
    {
        readonly long _value;
        public Long(long value) { _value = value; }
        public override int IntValue() => (int)_value;
        public override long LongValue() => _value;
        public override double DoubleValue() => _value;
        public static Long ValueOf(long value) => new Long(value);
        public override bool Equals(Object obj) => obj is Long l && l._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Double", DoNotGenerateAcw = true)]
    public sealed class Double : Number
    {
        readonly double _value;
        public Double(double value) { _value = value; }
        public override int IntValue() => (int)_value;
        public override long LongValue() => (long)_value;
        public override double DoubleValue() => _value;
        public static Double ValueOf(double value) => new Double(value);
        public override bool Equals(Object obj) => obj is Double d && d._value.Equals(_value);
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Float", DoNotGenerateAcw = true)]
    public sealed class Float : Number
    {
        readonly float _value;
        public Float(float value) { _value = value; }
        public override int IntValue() => (int)_value;
        public override long LongValue() => (long)_value;
        public override double DoubleValue() => _value;
        public override float FloatValue() => _value;
        public override bool Equals(Object obj) => obj is Float f && f._value.Equals(_value);
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Boolean", DoNotGenerateAcw = true)]
    public sealed class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);
        readonly bool _value;
        public Boolean(bool value) { _value = value; }
        public bool BooleanValue() => _value;
        public static Boolean ValueOf(bool value) => value ? True : False;
        public override bool Equals(Object obj) => obj is Boolean b && b._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value ? "true" : "false";
    }

    [Register("java/lang/Thread", DoNotGenerateAcw = true)]
    public class Thread : Object, IRunnable
    {
        readonly Action _run;
        System.Threading.Thread _thread;

        public Thread() { }
        public Thread(Action runHandler) { _run = runHandler; }
        public Thread(IRunnable runnable) { _run = runnable.Run; }
        public Thread(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual void Run() => _run?.Invoke();

        /// <summary>
        /// A new background thread on each call: the process won't wait for it and a second Start
        /// runs Run again, whereas Java threads are non-daemon by default and a second start()
        /// throws IllegalThreadStateException.
        /// </summary>
        public void Start()
        {
            _thread = new System.Threading.Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public void Join() => _thread?.Join();
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
        /// <summary>
        /// A new object on each call, so two calls never compare equal, unlike Java, which returns
        /// the same Thread object for the same thread.
        /// </summary>
        public static Thread CurrentThread() => new Thread();
    }
}

namespace Java.Lang
{
    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(string name, int ordinal) { _name = name; _ordinal = ordinal; }
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        readonly string _name;
        readonly int _ordinal;

        public string Name() => _name;
        public int Ordinal() => _ordinal;
        public override string ToString() => _name ?? base.ToString();
    }
}

namespace Java.Lang
{
    [Register("java/lang/Math", DoNotGenerateAcw = true)]
    public sealed class Math : Object
    {
        /// <summary>Java rounding: half up (floor of x + 0.5).</summary>
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        /// <summary>
        /// Floor of a + 0.5 gives 1 for 0.49999999999999994, where Java gives 0, and NaN or values
        /// beyond the long range are not mapped to 0 or the long limits as Java's Math.round does.
        /// </summary>
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);
    }
}
