// Stand-in for Google Play services (Android.Gms.*) and the Play Core library (Xamarin.Google.Android.Play.Core.*): tasks that complete on the main looper; no store, no SMS.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Tasks
{
    [Register("com/google/android/gms/tasks/OnCompleteListener", "", "Android.Gms.Tasks.IOnCompleteListenerInvoker")]
    public interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }

    [Register("com/google/android/gms/tasks/OnSuccessListener", "", "Android.Gms.Tasks.IOnSuccessListenerInvoker")]
    public interface IOnSuccessListener : IJavaObject
    {
        void OnSuccess(Java.Lang.Object result);
    }

    /// <summary>A finished task: its listeners are called on the main looper, as Play services do.</summary>
    [Register("com/google/android/gms/tasks/Task", DoNotGenerateAcw = true)]
    public sealed class Task : Java.Lang.Object
    {
        Task(Java.Lang.Object result) { Result = result; }

        internal static Task FromResult(Java.Lang.Object result) => new Task(result);

        /// <summary>
        /// Always true here, because every task starts out finished with a result. A real Task is
        /// false when it failed or was cancelled.
        /// </summary>
        public bool IsSuccessful => true;
        public Java.Lang.Object Result { get; }

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            new Handler(Looper.MainLooper).Post(() => listener.OnComplete(this));
            return this;
        }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            new Handler(Looper.MainLooper).Post(() => listener.OnSuccess(Result));
            return this;
        }
    }
}

namespace Android.Gms.Common
{
    [Register("com/google/android/gms/common/ConnectionResult", DoNotGenerateAcw = true)]
    public sealed class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    [Register("com/google/android/gms/common/GoogleApiAvailability", DoNotGenerateAcw = true)]
    public class GoogleApiAvailability : Java.Lang.Object
    {
        GoogleApiAvailability() { }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>The stand-in services (this library) are present.</summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

namespace Android.Gms.Common.Apis
{
    [Register("com/google/android/gms/common/api/CommonStatusCodes", DoNotGenerateAcw = true)]
    public class CommonStatusCodes : Java.Lang.Object
    {
        public const int Success = 0;
        public const int Timeout = 15;
    }

    [Register("com/google/android/gms/common/api/Status", DoNotGenerateAcw = true)]
    public sealed class Statuses : Java.Lang.Object, Android.OS.IParcelable
    {
        public Statuses(int statusCode) { StatusCode = statusCode; }

        public int StatusCode { get; }
    }
}

namespace Android.Gms.Auth.Api.Phone
{
    /// <summary>
    /// The SMS retriever: starting it succeeds; a matching SMS arrives, if ever, as an SmsRetrievedAction
    /// broadcast with ExtraStatus (a Statuses) and ExtraSmsMessage.
    /// </summary>
    [Register("com/google/android/gms/auth/api/phone/SmsRetriever", DoNotGenerateAcw = true)]
    public sealed class SmsRetriever : Java.Lang.Object
    {
        public const string SmsRetrievedAction = "com.google.android.gms.auth.api.phone.SMS_RETRIEVED";
        public const string ExtraStatus = "com.google.android.gms.auth.api.phone.EXTRA_STATUS";
        public const string ExtraSmsMessage = "com.google.android.gms.auth.api.phone.EXTRA_SMS_MESSAGE";
        public const string SendPermission = "com.google.android.gms.auth.api.phone.permission.SEND";

        public static SmsRetrieverClient GetClient(Activity activity) => new SmsRetrieverClient();
    }

    [Register("com/google/android/gms/auth/api/phone/SmsRetrieverClient", DoNotGenerateAcw = true)]
    public sealed class SmsRetrieverClient : Java.Lang.Object
    {
        internal SmsRetrieverClient() { }

        /// <summary>
        /// No SMS_RETRIEVED broadcast is ever sent here. That includes the Timeout status, which
        /// Play services broadcasts when no matching message arrives within five minutes.
        /// </summary>
        public Android.Gms.Tasks.Task StartSmsRetriever() => Android.Gms.Tasks.Task.FromResult(null);
    }
}

namespace Xamarin.Google.Android.Play.Core.Tasks
{
    [Register("com/google/android/play/core/tasks/OnCompleteListener", "", "Xamarin.Google.Android.Play.Core.Tasks.IOnCompleteListenerInvoker")]
    public interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }

    [Register("com/google/android/play/core/tasks/OnSuccessListener", "", "Xamarin.Google.Android.Play.Core.Tasks.IOnSuccessListenerInvoker")]
    public interface IOnSuccessListener : IJavaObject
    {
        void OnSuccess(Java.Lang.Object result);
    }

    [Register("com/google/android/play/core/tasks/OnFailureListener", "", "Xamarin.Google.Android.Play.Core.Tasks.IOnFailureListenerInvoker")]
    public interface IOnFailureListener : IJavaObject
    {
        void OnFailure(Java.Lang.Exception e);
    }

    /// <summary>A finished Play task: its listeners are called on the main looper.</summary>
    [Register("com/google/android/play/core/tasks/Task", DoNotGenerateAcw = true)]
    public sealed class Task : Java.Lang.Object
    {
        readonly Java.Lang.Object _result;

        Task(Java.Lang.Object result) { _result = result; }

        internal static Task FromResult(Java.Lang.Object result) => new Task(result);

        public bool IsSuccessful => true;

        /// <summary>
        /// The exception type is ignored here because no task fails. Play Core throws an exception
        /// of that type when the task failed with one.
        /// </summary>
        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => _result;

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            new Handler(Looper.MainLooper).Post(() => listener.OnComplete(this));
            return this;
        }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            new Handler(Looper.MainLooper).Post(() => listener.OnSuccess(_result));
            return this;
        }

        /// <summary>
        /// The listener is never called or kept here. Play Core calls it when the task fails.
        /// </summary>
        public Task AddOnFailureListener(IOnFailureListener listener) => this;
    }
}

namespace Xamarin.Google.Android.Play.Core.Review
{
    [Register("com/google/android/play/core/review/ReviewInfo", DoNotGenerateAcw = true)]
    public sealed class ReviewInfo : Java.Lang.Object
    {
        internal ReviewInfo() { }
    }

    [Register("com/google/android/play/core/review/ReviewManager", "", "Xamarin.Google.Android.Play.Core.Review.IReviewManagerInvoker")]
    public interface IReviewManager : IJavaObject
    {
        Xamarin.Google.Android.Play.Core.Tasks.Task RequestReviewFlow();
        Xamarin.Google.Android.Play.Core.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }

    [Register("com/google/android/play/core/review/ReviewManagerFactory", DoNotGenerateAcw = true)]
    public sealed class ReviewManagerFactory : Java.Lang.Object
    {
        public static IReviewManager Create(Context context) => new ReviewManager();

        /// <summary>There is no store to rate in: the review flow completes without showing anything, as Play does when it declines to.</summary>
        sealed class ReviewManager : Java.Lang.Object, IReviewManager
        {
            public Xamarin.Google.Android.Play.Core.Tasks.Task RequestReviewFlow() => Xamarin.Google.Android.Play.Core.Tasks.Task.FromResult(new ReviewInfo());
            public Xamarin.Google.Android.Play.Core.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo) => Xamarin.Google.Android.Play.Core.Tasks.Task.FromResult(null);
        }
    }
}

namespace Xamarin.Google.Android.Play.Core.AppUpdate
{
    [Register("com/google/android/play/core/install/model/UpdateAvailability", DoNotGenerateAcw = true)]
    public sealed class UpdateAvailability : Java.Lang.Object
    {
        internal const int UpdateNotAvailable = 1;
        public const int UpdateAvailable = 2;
    }

    [Register("com/google/android/play/core/install/model/AppUpdateType", DoNotGenerateAcw = true)]
    public sealed class AppUpdateType : Java.Lang.Object
    {
        public const int Immediate = 1;
    }

    /// <summary>What the store says of this install: the app was not installed from a store, so there is no update.</summary>
    [Register("com/google/android/play/core/appupdate/AppUpdateInfo", DoNotGenerateAcw = true)]
    public sealed class AppUpdateInfo : Java.Lang.Object
    {
        internal AppUpdateInfo() { }

        public int UpdateAvailability() => Xamarin.Google.Android.Play.Core.AppUpdate.UpdateAvailability.UpdateNotAvailable;
        public bool IsUpdateTypeAllowed(int appUpdateType) => false;
    }

    [Register("com/google/android/play/core/appupdate/AppUpdateManager", "", "Xamarin.Google.Android.Play.Core.AppUpdate.IAppUpdateManagerInvoker")]
    public interface IAppUpdateManager : IJavaObject
    {
        Xamarin.Google.Android.Play.Core.Tasks.Task AppUpdateInfo { get; }
    }

    [Register("com/google/android/play/core/appupdate/AppUpdateManagerFactory", DoNotGenerateAcw = true)]
    public sealed class AppUpdateManagerFactory : Java.Lang.Object
    {
        public static IAppUpdateManager Create(Context context) => new AppUpdateManager();

        sealed class AppUpdateManager : Java.Lang.Object, IAppUpdateManager
        {
            public Xamarin.Google.Android.Play.Core.Tasks.Task AppUpdateInfo => Xamarin.Google.Android.Play.Core.Tasks.Task.FromResult(new AppUpdateInfo());
        }
    }
}
