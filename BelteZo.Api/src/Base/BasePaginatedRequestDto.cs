/*
 * Adds Page and Size paging fields to the userId request body.
 */
namespace BelteZo.Api.Base
{
    public class BasePaginatedRequestDto : BaseRequestDto
    {
        public int Page { get; set; }
        public int Size { get; set; }
    }
}
