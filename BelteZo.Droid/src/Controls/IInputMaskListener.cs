/*
 * Callback contract that receives a masked input's value as a string.
 */
namespace BelteZo.Droid.Controls
{
    public interface IInputMaskListener
    {
        void OnMaskedValueChanged(string value);
    }
}
