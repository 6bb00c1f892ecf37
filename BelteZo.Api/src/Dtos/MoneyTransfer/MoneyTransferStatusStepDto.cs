/*
 * Describes one step of a transfer's status timeline.
 */
using System;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferStatusStepDto
    {
        public string Status { get; set; }
        /// <summary>
        /// Defaults to local time at construction, so a payload without a timestamp keeps that time
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;
        public string Message { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsFuture { get; set; }
    }
}
