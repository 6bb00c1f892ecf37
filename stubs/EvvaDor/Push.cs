// Stand-in for the EvvaDor SDK's push classes (packages com.evvador.android.sdk.pushnotification and
// .pushnotification.amp), whose Java library cannot be had. No push provider is registered here and no
// listener is ever called back.
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Pushnotification
{
    [Register("com/evvador/android/sdk/pushnotification/PushConstants", "", "Com.Evvador.Android.Sdk.Pushnotification.IPushConstantsInvoker")]
    public interface IPushConstants : IJavaObject, IJavaPeerable
    {
    }

    /// <summary>The Java nested enum PushConstants$PushType.</summary>
    [Register("com/evvador/android/sdk/pushnotification/PushConstants$PushType", DoNotGenerateAcw = true)]
    public sealed class PushConstantsPushType : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/pushnotification/PushProviders", DoNotGenerateAcw = true)]
    public class PushProviders : Java.Lang.Object
    {
    }

    /// <summary>Told the payload of a tapped EvvaDor notification.</summary>
    [Register("com/evvador/android/sdk/pushnotification/CTPushNotificationListener", "", "")]
    public interface ICTPushNotificationListener : IJavaObject, IJavaPeerable
    {
        void OnPushNotification(IDictionary<string, Java.Lang.Object> p0);
    }
}

namespace Com.Evvador.Android.Sdk.Pushnotification.Amp
{
    /// <summary>Told the payload of a push delivered through EvvaDor's own channel.</summary>
    [Register("com/evvador/android/sdk/pushnotification/amp/CTPushAmpListener", "", "")]
    public interface ICTPushAmpListener : IJavaObject, IJavaPeerable
    {
        void OnPushAmp(global::Android.OS.Bundle p0);
    }
}
