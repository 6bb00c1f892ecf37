/*
 * Describes a card by number, expiry date and serial number.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.SignUp
{
    public class CardDto
    {
        public string Number { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string SerialNumber { get; set; }
    }
}
