/*
 * Keeps a private shortcut to Application.CurrentActivity, read again on every access.
 */
using Android.App;

namespace BelteZo.Droid.Helpers.Biometrics;

internal static class Biometrics
{
    private static Activity Activity => Application.CurrentActivity;
}
