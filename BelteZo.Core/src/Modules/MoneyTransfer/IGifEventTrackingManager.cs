/*
 * Tracking callbacks for a GIF's load, load failure and animation end.
 */
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public interface IGifEventTrackingManager
    {
        void OnLoad();

        void OnLoadFailed();

        void OnAnimationEnd();
    }
}
