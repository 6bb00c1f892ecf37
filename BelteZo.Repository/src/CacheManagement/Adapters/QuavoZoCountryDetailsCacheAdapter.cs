/*
 * Caches a PhoneNumberCountryResponse as a QuavoZoCountryDetailsCache row. The success flag and
 * error are copied, and the Data list of PhoneNumberCountryData is stored as JSON and rebuilt as a
 * List. Every row written gets the same Id "1", so the response is always held under one fixed
 * key. Null input gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.QuavoZo;
using BelteZo.Repository.CacheManagement.Tables;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class QuavoZoCountryDetailsCacheAdapter : CacheAdapterBase<QuavoZoCountryDetailsCache, PhoneNumberCountryResponse>
    {
        public QuavoZoCountryDetailsCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override PhoneNumberCountryResponse Adapt([MaybeNull] QuavoZoCountryDetailsCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Successful is read from the row's IsSuccessful column. Id is not copied, because the
            // model has no use for the fixed key.
            return new PhoneNumberCountryResponse()
            {
                Successful = cache.IsSuccessful,
                Error = cache.Error,
                Data = JsonSerializer.Deserialize<List<PhoneNumberCountryData>>(cache.Data)
            };
        }

        public override QuavoZoCountryDetailsCache Adapt([MaybeNull] PhoneNumberCountryResponse model)
        {
            if (model == null)
            {
                return null;
            }

            // The constant Id means a newer response has the same key as any earlier one.
            return new QuavoZoCountryDetailsCache()
            {
                Id = "1",
                IsSuccessful = model.Successful,
                Error = model.Error,
                Data = JsonSerializer.Serialize(model.Data)
            };
        }
    }
}
