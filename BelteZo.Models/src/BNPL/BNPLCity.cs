/*
 * City with an id and name; ToString returns Name, which is null when unset.
 */
namespace BelteZo.Models.BNPL
{
    public class BNPLCity
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
