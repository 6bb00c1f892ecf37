/*
 * Key-value store for navigation parameters, with typed AddParameter overloads, string and generic
 * GetParameter reads, per-key deletion and Clear. INavigationService repeats the same members.
 */
namespace BelteZo.Base.ViewServices.Navigation
{
    public interface INavigationParametersService
    {
        void AddParameter(string key, string value);

        void AddParameter(string key, bool value);

        void AddParameter(string key, int value);

        void AddParameter(string key, double value);

        /// <summary>
        /// Numeric arguments without an exact overload, such as a long, bind here, because float is
        /// a better conversion target than double or object.
        /// </summary>
        void AddParameter(string key, float value);

        void AddParameter(string key, object value);

        string GetParameter(string key);

        T GetParameter<T>(string key);

        void DeleteParameter(string key);

        void Clear();
    }
}
