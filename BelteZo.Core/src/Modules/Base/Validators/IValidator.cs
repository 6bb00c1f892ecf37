namespace BelteZo.Core.Modules.Base.Validators
{
    /// <summary>
    /// One validation rule; CheckRule tells whether the given value passes it.
    /// </summary>
    public interface IValidator
    {
        bool CheckRule(object parameter);
    }
}
