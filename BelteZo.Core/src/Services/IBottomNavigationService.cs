/*
 * Handles a tap on a main menu item asynchronously.
 */
using System.Threading.Tasks;
using BelteZo.Models.Configurations;

namespace BelteZo.Core.Services
{
    public interface IBottomNavigationService
    {
        Task HandleMainMenuItemClickAsync(MainMenuItem menuItem);
    }
}
