// Stand-in for the AndroidX CameraX libraries (AndroidX.Camera.Core/Lifecycle/View) and Guava's ListenableFuture (Google.Common.Util.Concurrent):
// a stand-in camera (back and front) whose pictures are plain grey PNG images of the requested resolution.
using System.IO.Compression;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.Camera.Core;
using AndroidX.Lifecycle;
using Google.Common.Util.Concurrent;
using Java.Util.Concurrent;

namespace Google.Common.Util.Concurrent
{
    [Register("com/google/common/util/concurrent/ListenableFuture", "", "Google.Common.Util.Concurrent.IListenableFutureInvoker")]
    public interface IListenableFuture : IFuture
    {
        void AddListener(Java.Lang.IRunnable listener, IExecutor executor);
    }

    /// <summary>A future that is already done: listeners run on their executor straight away.</summary>
    internal sealed class DoneFuture : Java.Lang.Object, IListenableFuture
    {
        readonly Java.Lang.Object _value;

        public DoneFuture(Java.Lang.Object value) { _value = value; }

        public bool IsCancelled => false;
        public bool IsDone => true;
        public bool Cancel(bool mayInterruptIfRunning) => false;
        public Java.Lang.Object Get() => _value;
        public void AddListener(Java.Lang.IRunnable listener, IExecutor executor) => executor.Execute(listener);
    }
}

namespace AndroidX.Camera.Core
{
    [Register("androidx/camera/core/CameraSelector", DoNotGenerateAcw = true)]
    public sealed class CameraSelector : Java.Lang.Object
    {
        CameraSelector() { }

        public static CameraSelector DefaultBackCamera { get; } = new CameraSelector();
        public static CameraSelector DefaultFrontCamera { get; } = new CameraSelector();
    }

    [Register("androidx/camera/core/Camera", "", "AndroidX.Camera.Core.ICameraInvoker")]
    public interface ICamera : IJavaObject
    {
        ICameraControl CameraControl { get; }
    }

    [Register("androidx/camera/core/CameraControl", "", "AndroidX.Camera.Core.ICameraControlInvoker")]
    public interface ICameraControl : IJavaObject
    {
        IListenableFuture StartFocusAndMetering(FocusMeteringAction action);
    }

    [Register("androidx/camera/core/MeteringPoint", DoNotGenerateAcw = true)]
    public sealed class MeteringPoint : Java.Lang.Object
    {
        internal MeteringPoint(float x, float y)
        {
            X = x;
            Y = y;
        }

        internal float X { get; }
        internal float Y { get; }
    }

    [Register("androidx/camera/core/MeteringPointFactory", DoNotGenerateAcw = true)]
    public sealed class MeteringPointFactory : Java.Lang.Object
    {
        internal MeteringPointFactory() { }

        /// <summary>
        /// The point keeps the raw coordinates it is given, with none of the mapping from view to
        /// sensor space that the library's factories do.
        /// </summary>
        public MeteringPoint CreatePoint(float x, float y) => new MeteringPoint(x, y);
    }

    [Register("androidx/camera/core/FocusMeteringAction", DoNotGenerateAcw = true)]
    public sealed class FocusMeteringAction : Java.Lang.Object
    {
        FocusMeteringAction() { }

        [Register("androidx/camera/core/FocusMeteringAction$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The point is dropped, so the action built carries no area to focus on.
            /// </summary>
            public Builder(MeteringPoint point) { }

            public FocusMeteringAction Build() => new FocusMeteringAction();
        }
    }

    [Register("androidx/camera/core/UseCase", DoNotGenerateAcw = true)]
    public abstract class UseCase : Java.Lang.Object
    {
        internal int TargetRotation { get; set; }
        internal Size TargetResolution { get; set; }
        internal bool Bound { get; set; }
    }

    [Register("androidx/camera/core/UseCaseGroup", DoNotGenerateAcw = true)]
    public sealed class UseCaseGroup : Java.Lang.Object
    {
        UseCaseGroup(List<UseCase> useCases) { UseCases = useCases; }

        internal IReadOnlyList<UseCase> UseCases { get; }

        [Register("androidx/camera/core/UseCaseGroup$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            readonly List<UseCase> _useCases = new List<UseCase>();

            public Builder AddUseCase(UseCase useCase) { _useCases.Add(useCase); return this; }
            public UseCaseGroup Build() => new UseCaseGroup(_useCases.ToList());
        }
    }

    [Register("androidx/camera/core/Preview", DoNotGenerateAcw = true)]
    public sealed class Preview : UseCase
    {
        Preview() { }

        internal ISurfaceProvider SurfaceProvider { get; private set; }

        public void SetSurfaceProvider(ISurfaceProvider surfaceProvider) => SurfaceProvider = surfaceProvider;

        [Register("androidx/camera/core/Preview$SurfaceProvider", "", "AndroidX.Camera.Core.Preview/ISurfaceProviderInvoker")]
        public interface ISurfaceProvider : IJavaObject
        {
        }

        [Register("androidx/camera/core/Preview$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            readonly Preview _preview = new Preview();

            public Builder SetTargetRotation(int rotation) { _preview.TargetRotation = rotation; return this; }
            public Builder SetTargetResolution(Size resolution) { _preview.TargetResolution = resolution; return this; }
            public Preview Build() => _preview;
        }
    }

    [Register("androidx/camera/core/ImageCaptureException", DoNotGenerateAcw = true)]
    public sealed class ImageCaptureException : Java.Lang.Exception
    {
        internal ImageCaptureException(string message) : base(message) { }
    }

    [Register("androidx/camera/core/ImageInfo", "", "AndroidX.Camera.Core.IImageInfoInvoker")]
    public interface IImageInfo : IJavaObject
    {
        int RotationDegrees { get; }
    }

    [Register("androidx/camera/core/ImageProxy", "", "AndroidX.Camera.Core.IImageProxyInvoker")]
    public interface IImageProxy : IJavaObject
    {
        IImageInfo ImageInfo { get; }
        IImageProxyPlaneProxy[] GetPlanes();
        void Close();
    }

    [Register("androidx/camera/core/ImageProxy$PlaneProxy", "", "AndroidX.Camera.Core.IImageProxyPlaneProxyInvoker")]
    public interface IImageProxyPlaneProxy : IJavaObject
    {
        Java.Nio.ByteBuffer Buffer { get; }
    }

    /// <summary>
    /// Takes pictures with the stand-in camera once bound: the callback gets, on its executor, an image whose one
    /// plane holds a plain grey PNG of the target resolution (the display's size when none is set).
    /// </summary>
    [Register("androidx/camera/core/ImageCapture", DoNotGenerateAcw = true)]
    public sealed class ImageCapture : UseCase
    {
        public const int CaptureModeMaximizeQuality = 0;
        public const int FlashModeOff = 2;

        ImageCapture() { }

        internal int FlashMode { get; private set; } = FlashModeOff;
        internal int CaptureMode { get; private set; } = CaptureModeMaximizeQuality;

        public void TakePicture(IExecutor executor, OnImageCapturedCallback callback)
        {
            if (!Bound)
            {
                executor.Execute(new Java.Lang.Runnable(() => callback.OnError(new ImageCaptureException("Not bound to a valid Camera [" + this + "]"))));
                return;
            }
            // With no target resolution, a fixed 1080 by 1920 picture is made rather than one read
            // from the display.
            var size = TargetResolution ?? new Size(1080, 1920);
            var png = GreyPng.Make(size.Width, size.Height);
            executor.Execute(new Java.Lang.Runnable(() => callback.OnCaptureSuccess(new Image(png, TargetRotation))));
        }

        [Register("androidx/camera/core/ImageCapture$OnImageCapturedCallback", DoNotGenerateAcw = true)]
        public abstract class OnImageCapturedCallback : Java.Lang.Object
        {
            public virtual void OnCaptureSuccess(IImageProxy image) { }
            public virtual void OnError(ImageCaptureException exception) { }
        }

        [Register("androidx/camera/core/ImageCapture$OnImageSavedCallback", "", "AndroidX.Camera.Core.ImageCapture/IOnImageSavedCallbackInvoker")]
        public interface IOnImageSavedCallback : IJavaObject
        {
            void OnImageSaved(OutputFileResults outputFileResults);
            void OnError(ImageCaptureException exception);
        }

        [Register("androidx/camera/core/ImageCapture$OutputFileResults", DoNotGenerateAcw = true)]
        public sealed class OutputFileResults : Java.Lang.Object
        {
            OutputFileResults() { }

            public Android.Net.Uri SavedUri { get; }
        }

        [Register("androidx/camera/core/ImageCapture$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            readonly ImageCapture _capture = new ImageCapture();

            public Builder SetFlashMode(int flashMode) { _capture.FlashMode = flashMode; return this; }
            public Builder SetCaptureMode(int captureMode) { _capture.CaptureMode = captureMode; return this; }
            public Builder SetTargetRotation(int rotation) { _capture.TargetRotation = rotation; return this; }
            public Builder SetTargetResolution(Size resolution) { _capture.TargetResolution = resolution; return this; }
            public ImageCapture Build() => _capture;
        }

        sealed class Image : Java.Lang.Object, IImageProxy, IImageInfo, IImageProxyPlaneProxy
        {
            readonly byte[] _data;

            public Image(byte[] data, int rotation)
            {
                _data = data;
                // Surface.ROTATION_0..270 → degrees the picture must turn to be upright
                RotationDegrees = rotation * 90 % 360;
            }

            public IImageInfo ImageInfo => this;
            public int RotationDegrees { get; }
            public Java.Nio.ByteBuffer Buffer => Java.Nio.ByteBuffer.Wrap(_data);
            public IImageProxyPlaneProxy[] GetPlanes() => new IImageProxyPlaneProxy[] { this };
            /// <summary>
            /// Closing frees nothing here and the buffer stays readable, whereas the library's
            /// closed image may no longer be used.
            /// </summary>
            public void Close() { }
        }
    }

    /// <summary>Writes a grey PNG (8-bit greyscale, one zlib-compressed image) of a size.</summary>
    internal static class GreyPng
    {
        static readonly uint[] _crcTable = Enumerable.Range(0, 256).Select(n =>
        {
            var c = (uint)n;
            for (var k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        public static byte[] Make(int width, int height)
        {
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8; // bit depth; colour type 0 (grey), compression, filter and interlace 0
            var rows = new MemoryStream();
            using (var zlib = new ZLibStream(rows, CompressionLevel.Fastest, leaveOpen: true))
            {
                var row = Enumerable.Repeat((byte)0x80, width + 1).ToArray();
                row[0] = 0; // filter: none
                for (var y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteInt(length, 0, data.Length);
            png.Write(length);
            var typeAndData = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(typeAndData);
            var crc = 0xFFFFFFFFu;
            foreach (var b in typeAndData)
                crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)(crc ^ 0xFFFFFFFFu));
            png.Write(crcBytes);
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}

namespace AndroidX.Camera.Lifecycle
{
    /// <summary>The stand-in device's cameras: a back and a front one; binding use cases to a life cycle makes them work.</summary>
    [Register("androidx/camera/lifecycle/ProcessCameraProvider", DoNotGenerateAcw = true)]
    public sealed class ProcessCameraProvider : Java.Lang.Object
    {
        static readonly ProcessCameraProvider _instance = new ProcessCameraProvider();
        readonly List<UseCase> _bound = new List<UseCase>();

        ProcessCameraProvider() { }

        /// <summary>
        /// The future is already done when it is returned, so listeners run at once on their
        /// executor, whereas the library's completes once camera start-up finishes.
        /// </summary>
        public static IListenableFuture GetInstance(Context context) => new DoneFuture(_instance);

        /// <summary>
        /// True for any non-null selector and false for null; the library checks the selector
        /// against the cameras it found.
        /// </summary>
        public bool HasCamera(CameraSelector cameraSelector) => cameraSelector != null;

        /// <summary>
        /// The owner and selector are not used, so use cases stay bound until UnbindAll rather than
        /// following the owner's life cycle as in the library.
        /// </summary>
        public ICamera BindToLifecycle(ILifecycleOwner lifecycleOwner, CameraSelector cameraSelector, UseCaseGroup useCaseGroup)
        {
            foreach (var useCase in useCaseGroup.UseCases)
            {
                useCase.Bound = true;
                _bound.Add(useCase);
            }
            return new Camera();
        }

        public void UnbindAll()
        {
            foreach (var useCase in _bound)
                useCase.Bound = false;
            _bound.Clear();
        }

        sealed class Camera : Java.Lang.Object, ICamera, ICameraControl
        {
            public ICameraControl CameraControl => this;
            /// <summary>
            /// Completes at once with a null value; the library's future completes with a focus
            /// result once metering ends.
            /// </summary>
            public IListenableFuture StartFocusAndMetering(FocusMeteringAction action) => new DoneFuture(null);
        }
    }
}

namespace AndroidX.Camera.View
{
    [Register("androidx/camera/view/PreviewView", DoNotGenerateAcw = true)]
    public sealed class PreviewView : FrameLayout, Preview.ISurfaceProvider
    {
        public PreviewView(Context context) : base(context) { }
        public PreviewView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Preview only stores this provider, so no camera frames are ever drawn in the view.
        /// </summary>
        public Preview.ISurfaceProvider SurfaceProvider => this;
        public MeteringPointFactory MeteringPointFactory { get; } = new MeteringPointFactory();
    }
}
