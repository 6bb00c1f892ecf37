/*
 * Converts ValuePropsQuavoZo responses to QuavoZoValuePropsCache rows and back, storing the
 * ValuePropsData payload as JSON next to the Successful and Error values.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.QuavoZo;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public class QuavoZoValuePropsCacheAdapter : CacheAdapterBase<QuavoZoValuePropsCache, ValuePropsQuavoZo>
    {
        public QuavoZoValuePropsCacheAdapter(IJsonSerializer jsonSerializer) : base (jsonSerializer)
        {
        }
        public override ValuePropsQuavoZo Adapt([MaybeNull] QuavoZoValuePropsCache cache)
        {
            if(cache == null)
            {
                return null;
            }
            // Data is rebuilt as a single ValuePropsData object. The row's Id is not read back,
            // since it is also held inside Data.
            return new ValuePropsQuavoZo()
            {
                Successful = cache.Successful,
                Error = cache.Error,
                Data = JsonSerializer.Deserialize<ValuePropsData>(cache.Data)
            };
        }

        /// <summary>
        /// A null model or a model without data gives null. The key is taken from model.Data.
        /// </summary>
        public override QuavoZoValuePropsCache Adapt([MaybeNull] ValuePropsQuavoZo model)
        {
            // Checking Data here keeps the Id line below from dereferencing null.
            if(model == null || model.Data == null)
            {
                return null;
            }

            // Id is QuavoZoTypeId as text, so a type id of 4 gives "4". Each type id therefore
            // gets its own key, and responses for different types do not share one.
            return new QuavoZoValuePropsCache()
            {
                Id = model.Data.QuavoZoTypeId.ToString(),
                Successful = model.Successful,
                Error = model.Error,
                Data = JsonSerializer.Serialize(model.Data)
            };
        }
    }
}
