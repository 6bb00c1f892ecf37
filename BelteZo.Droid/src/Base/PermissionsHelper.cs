/*
 * Declares contracts for activities that relay permission results to registered listeners, passing
 * each listener the request code and grant results.
 */
using System.Runtime.CompilerServices;

namespace BelteZo.Droid.Base;

public interface IPermissionAwareActivityListener
{
    void PermissionChanged(int requestCode, Android.Content.PM.Permission[] grantResults);
}

public interface IPermissionAwareActivity
{
    void RegisterPermissionListener(global::BelteZo.Droid.Base.IPermissionAwareActivityListener listener);
    void UnregisterPermissionListener(global::BelteZo.Droid.Base.IPermissionAwareActivityListener listener);
}
