// Stand-in for App Center Analytics (Microsoft.AppCenter.Analytics): only named as a service to start.
namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}
