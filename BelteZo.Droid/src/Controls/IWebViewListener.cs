/*
 * Callback contract that receives WebPageEvent values through OnWebPageEvent.
 */
using BelteZo.Models;

namespace BelteZo.Droid.Controls;

public interface IWebViewListener
{
    void OnWebPageEvent(WebPageEvent @event);
}
