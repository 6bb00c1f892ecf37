/*
 * Callback contract that receives, asynchronously, the int action id of a chosen popup menu
 * option.
 */
using System.Threading.Tasks;

namespace BelteZo.Base.ViewServices
{
    public interface IPopupMenuDelegate
    {
        Task OnPopupMenuOptionSelectedAsync(int actionId);
    }
}
