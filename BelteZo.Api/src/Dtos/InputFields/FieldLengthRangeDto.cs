/*
 * Length bounds for a field; nothing here checks that Min is at most Max, and both default to 0.
 */
namespace BelteZo.Api.Dtos.InputFields
{
    public class FieldLengthRangeDto
    {
        public int Min { get; set; }
        public int Max { get; set; }
    }
}
