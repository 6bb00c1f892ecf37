/*
 * Request to change an order's delivery address, giving the city by its integer id.
 */
namespace BelteZo.Models.BNPL
{
    public class BNPLOrderUpdateDeliveryAddressRequest
    {
        public string Area { get; set; }
        public string BuildingName { get; set; }
        public int CityId { get; set; }
        public string OrderId { get; set; }
        public string RoomNo { get; set; }
    }
}
