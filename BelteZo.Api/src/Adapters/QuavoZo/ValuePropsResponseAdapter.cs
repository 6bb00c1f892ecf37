/*
 * Wraps a QuavoZo value-props DTO: Successful and Error are copied, and Data is built by
 * ValuePropsDataAdapter. A null DTO returns null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class ValuePropsResponseAdapter : AdapterBase<ValuePropsQuavoZoDto, ValuePropsQuavoZo>
    {
        public override ValuePropsQuavoZo Adapt(ValuePropsQuavoZoDto dto)
        {
            if (dto == null)
                return null;

            return new ValuePropsQuavoZo
            {
                Successful = dto.Successful,
                Error = dto.Error,
                Data= new ValuePropsDataAdapter().Adapt(dto.Data)
            };
        }
    }
}
