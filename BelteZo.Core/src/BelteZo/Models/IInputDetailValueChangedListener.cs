namespace BelteZo.Models
{
    /// <summary>
    /// Implement this to listen to value change event of the input detail fields
    /// </summary>
    public interface IInputDetailValueChangedListener
    {
        /// <summary>
        /// Called when an input detail field's value changes; receives the changed field.
        /// </summary>
        void OnValueChanged(InputDetail detail);
    }
}
