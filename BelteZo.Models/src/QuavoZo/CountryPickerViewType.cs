namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Kind of row in the country picker list.
    /// </summary>
    public enum CountryPickerViewType
    {
        Country,
        Header
    }
}
