/*
 * Delivery address whose parts GetFullAddress joins into a single line.
 */
using System;

namespace BelteZo.Models.BNPL
{
    public class BNPLDeliveryAddress
    {
        public string Building { get; set; }
        public string RoomNumber { get; set; }
        public string FloorNumber { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string GetFullAddress()
        {
            // Each part is trimmed and null becomes empty, in the order building, floor, room,
            // area, city. Joining with commas and then splitting with RemoveEmptyEntries drops
            // blank parts, so Building "A", Floor null, Room "5" and City "X" give "A, 5, X".
            var splitAddress = string.Join(",", this.Building?.Trim() ?? string.Empty,
                this.FloorNumber?.Trim() ?? string.Empty,
                this.RoomNumber?.Trim() ?? string.Empty,
                this.Area?.Trim() ?? string.Empty,
                this.City?.Trim() ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries);

            if (splitAddress?.Length > 0)
            {
                return string.Join(", ", splitAddress);
            }
            
            return string.Empty;
        }
    }
}
