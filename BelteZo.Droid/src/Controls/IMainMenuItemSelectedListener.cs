using BelteZo.Models.Configurations;

namespace BelteZo.Droid.Controls;

/// <summary>
/// Told by the main menu when the user taps one of its items.
/// </summary>
public interface IMainMenuItemSelectedListener
{
    void DoOnMainMenuItemSelected(MainMenuItem mainMenuItem);
}
