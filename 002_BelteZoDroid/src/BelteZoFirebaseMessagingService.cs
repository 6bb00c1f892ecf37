using Android.App;
using Android.Content;
using Firebase.Messaging;
using JetBrains.Annotations;
using BelteZo.Base.Configuration;
using BelteZo.Base.Services.Notification;
using BelteZo.UI.Android.Helpers;

namespace BelteZo.Droid { }
