/*
 * A mutable string key and value pair: the parameterless constructor leaves both null, and the
 * other constructor sets both.
 */
namespace BelteZo.Models
{
    public class KeyValueDetail
    {
        public KeyValueDetail()
        {
        }

        public KeyValueDetail(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
