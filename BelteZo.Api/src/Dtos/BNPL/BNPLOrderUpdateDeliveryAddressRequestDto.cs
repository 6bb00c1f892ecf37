/*
 * Request to change an order's delivery address, naming the city by its numeric CityId; the JSON
 * keys follow the property names.
 */
namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLOrderUpdateDeliveryAddressRequestDto
    {
        public string Area { get; set; }

        public string Building { get; set; }

        public int CityId { get; set; }

        public string FloorNumber { get; set; }

        public string OrderId { get; set; }

        public string RoomNumber { get; set; }
    }
}
