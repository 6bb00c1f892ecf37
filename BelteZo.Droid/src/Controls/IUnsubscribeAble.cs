/*
 * Contract for objects that can detach their view event handlers.
 */
namespace BelteZo.Droid.Controls;

public interface IUnsubscribeAble
{
    void UnsubscribeFromViewEvents();
}
