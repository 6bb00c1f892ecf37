/*
 * A transfer reason with its id, its text and whether it is selected.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferReason
    {
        public int Id { get; set; }
        
        public string Reason { get; set; }
        
        public bool IsSelected { get; set; }
    }
}
