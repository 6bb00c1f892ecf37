/*
 * Stores a LifeInsuranceRelationshipQuavoZo in a QuavoZoLifeInsuranceAddNomineeCache row and
 * rebuilds it. The success flag and error go to isSuccessful and errorMessage, and the Data list
 * of LifeInsuranceRelationshipQuavoZoResponse is held as JSON text. Null input gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.QuavoZo;
using BelteZo.Repository.CacheManagement.Tables;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class QuavoZoLifeinsuranceRelationshipAdapter : CacheAdapterBase<QuavoZoLifeInsuranceAddNomineeCache, LifeInsuranceRelationshipQuavoZo>
    {
        public QuavoZoLifeinsuranceRelationshipAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override LifeInsuranceRelationshipQuavoZo Adapt([MaybeNull] QuavoZoLifeInsuranceAddNomineeCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Data reads back as an IReadOnlyList, the shape the other Adapt serializes.
            return new LifeInsuranceRelationshipQuavoZo()
            {
                Successful = cache.isSuccessful,
                Error = cache.errorMessage,
                Data = JsonSerializer.Deserialize<IReadOnlyList<LifeInsuranceRelationshipQuavoZoResponse>>(cache.Data)
            };
        }

        public override QuavoZoLifeInsuranceAddNomineeCache Adapt([MaybeNull] LifeInsuranceRelationshipQuavoZo model)
        {
            if (model == null)
            {
                return null;
            }

            // No key is set on the row here; only the three values are written.
            return new QuavoZoLifeInsuranceAddNomineeCache()
            {
                isSuccessful = model.Successful,
                errorMessage = model.Error,
                Data = JsonSerializer.Serialize(model.Data)
            };
        }
    }
}
