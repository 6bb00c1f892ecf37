using Android.App;
using Android.Content;
using Firebase.Messaging;
using JetBrains.Annotations;

namespace BelteZo.Droid { }
