/*
 * Converts between cache rows and app models in both directions: subclasses override the two
 * single-item Adapt methods, and the list overloads run those per element. The serializer is kept
 * for subclasses that store nested objects as JSON text.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using System;
using System.Collections.Generic;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public abstract class CacheAdapterBase<TCacheEntity, TModel>
        where TCacheEntity : class
        where TModel : class
    {
        protected readonly IJsonSerializer JsonSerializer;

        protected CacheAdapterBase(IJsonSerializer jsonSerializer)
        {
            JsonSerializer = jsonSerializer;
        }

        public IReadOnlyList<TModel> Adapt(IReadOnlyList<TCacheEntity> cacheEntities)
        {
            // A null list gives null, not an empty list.
            if (cacheEntities == null)
            {
                return null;
            }

            // Each element goes through the single-item overload; Convert skips null elements, so
            // they are dropped.
            return cacheEntities.Convert(cacheEntity => Adapt(cacheEntity))?.AsReadOnly();
        }

        public IReadOnlyList<TCacheEntity> Adapt(IReadOnlyList<TModel> models)
        {
            if (models == null)
            {
                return null;
            }

            return models.Convert(model => Adapt(model))?.AsReadOnly();
        }

        /// <summary>
        /// Returns null unless overridden, so a subclass that overrides only one direction yields
        /// null items in the other.
        /// </summary>
        public virtual TModel Adapt(TCacheEntity cacheEntity)
        {
            return default;
        }

        public virtual TCacheEntity Adapt(TModel model)
        {
            return default;
        }
    }
}
