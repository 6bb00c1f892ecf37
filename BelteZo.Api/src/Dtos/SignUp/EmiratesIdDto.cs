/*
 * Holds an ID number and expiry date with verified and updated flags.
 */
using System;

namespace BelteZo.Api.Dtos.SignUp
{
    public class EmiratesIdDto
    {
        public string IdNumber { get; set; }
        public DateTime ExpiryDate { get; set; }
        public bool IsVerified { get; set; }
        public bool IsUpdated { get; set; }
    }
}
