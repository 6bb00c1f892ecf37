// Stand-in for the Android platform (Java.IO): the Java I/O types the app names.
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/Serializable", "", "Java.IO.ISerializableInvoker")]
    public interface ISerializable : IJavaObject
    {
    }

    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object, ISerializable
    {
        public File(string path) { Path = path; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) : this(parent.Path, child) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public string Parent => System.IO.Path.GetDirectoryName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public long Length() => System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;

        /// <summary>
        /// Only files are deleted; an empty directory gives false, where Java's File.delete removes
        /// it.
        /// </summary>
        public bool Delete()
        {
            if (!System.IO.File.Exists(Path))
                return false;
            System.IO.File.Delete(Path);
            return true;
        }

        public override string ToString() => Path;
    }
}

namespace Java.Nio
{
    /// <summary>A buffer over a byte array with a read position.</summary>
    [Register("java/nio/ByteBuffer", DoNotGenerateAcw = true)]
    public sealed class ByteBuffer : Java.Lang.Object
    {
        readonly byte[] _data;
        int _position;

        ByteBuffer(byte[] data) { _data = data; }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);
        public int Remaining() => _data.Length - _position;
        public ByteBuffer Rewind() { _position = 0; return this; }

        public ByteBuffer Get(byte[] dst)
        {
            // Java throws a BufferUnderflowException type; this stub throws a plain
            // RuntimeException with that name as its message.
            if (dst.Length > Remaining())
                throw new Java.Lang.RuntimeException("BufferUnderflowException");
            System.Array.Copy(_data, _position, dst, 0, dst.Length);
            _position += dst.Length;
            return this;
        }
    }
}
