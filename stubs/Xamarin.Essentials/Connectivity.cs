// Stand-in for Xamarin.Essentials Connectivity: this machine counts as always on the internet (the backend stand-in runs locally).
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }
}
