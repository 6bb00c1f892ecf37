using System.Net.NetworkInformation;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Com.Scottyab.Rootbeer;

namespace BelteZo.Droid { }
