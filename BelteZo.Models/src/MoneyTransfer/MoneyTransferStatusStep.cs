/*
 * One step in a transfer's status history.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;

    public class MoneyTransferStatusStep
    {
        public string Status { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Defaults to local time, DateTime.Now, at creation until another value is assigned.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;

        public bool IsCurrent { get; set; }

        public bool IsFuture { get; set; }
    }
}
