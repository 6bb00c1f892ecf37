/*
 * Callback contract with one parameterless notification, OnInputFinished.
 */
namespace BelteZo.Droid.Controls;

public interface IKeyPreImeListener
{
    void OnInputFinished();
}
