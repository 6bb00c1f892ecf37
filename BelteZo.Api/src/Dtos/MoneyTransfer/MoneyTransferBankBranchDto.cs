/*
 * Describes one bank branch by numeric id, name, address and code.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBankBranchDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
        
        public string Address { get; set; }

        public string Code { get; set; }
    }
}
