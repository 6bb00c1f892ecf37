// Stand-in for the EvvaDor SDK's core classes and listener interfaces (package com.evvador.android.sdk), whose
// Java library cannot be had: the objects Com.Evvador.Android.Sdk's binding passes around and the listeners the app implements.
// Without a JVM these hold nothing; the SDK never calls a listener back.
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk
{
    [Register("com/evvador/android/sdk/EvvaDorInstanceConfig", DoNotGenerateAcw = true)]
    public class EvvaDorInstanceConfig : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/CTLockManager", DoNotGenerateAcw = true)]
    public class CTLockManager : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/DeviceInfo", DoNotGenerateAcw = true)]
    public class DeviceInfo : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/LocalDataStore", DoNotGenerateAcw = true)]
    public class LocalDataStore : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/CoreMetaData", DoNotGenerateAcw = true)]
    public class CoreMetaData : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/AnalyticsManager", DoNotGenerateAcw = true)]
    public class AnalyticsManager : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/InAppFCManager", DoNotGenerateAcw = true)]
    public class InAppFCManager : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/Logger", DoNotGenerateAcw = true)]
    public class Logger : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/GeofenceCallback", "", "")]
    public interface IGeofenceCallback : IJavaObject, IJavaPeerable
    {
    }

    [Register("com/evvador/android/sdk/CTFeatureFlagsListener", "", "")]
    public interface ICTFeatureFlagsListener : IJavaObject, IJavaPeerable
    {
        void OnFeatureFlag();
    }

    /// <summary>Told the key-value pairs of a button tapped in an in-app message.</summary>
    [Register("com/evvador/android/sdk/InAppNotificationButtonListener", "", "")]
    public interface IInAppNotificationButtonListener : IJavaObject, IJavaPeerable
    {
        void OnInAppButtonClick(IDictionary<string, string> p0);
    }

    /// <summary>Asked before an in-app message shows (true: show it) and told when it is dismissed.</summary>
    [Register("com/evvador/android/sdk/InAppNotificationListener", "", "")]
    public interface IInAppNotificationListener : IJavaObject, IJavaPeerable
    {
        bool BeforeShow(IDictionary<string, Java.Lang.Object> p0);
        void OnDismissed(IDictionary<string, Java.Lang.Object> p0);
    }

    [Register("com/evvador/android/sdk/CTInboxListener", "", "")]
    public interface ICTInboxListener : IJavaObject, IJavaPeerable
    {
        void InboxDidInitialize();
        void InboxMessagesDidUpdate();
    }
}
