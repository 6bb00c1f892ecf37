/*
 * Converts between a DTO type and a model type in both directions. Each of the four list overloads
 * returns null for a null list, and otherwise maps every element through the matching single-item
 * virtual Adapt, which subclasses override to do the real mapping.
 */
using BelteZo.Base.Services.Helpers;
using System.Collections.Generic;

namespace BelteZo.Api.Base
{
    public class AdapterBase<TDto, TModel>
        where TDto : class
        where TModel : class
    {
        /// <summary>
        /// The null-conditional after Convert keeps a null conversion result as null rather than
        /// throwing when AsReadOnly or ToList is called on it.
        /// </summary>
        public IReadOnlyList<TModel> Adapt(IReadOnlyList<TDto> dtos)
        {
            if (dtos == null)
            {
                return null;
            }

            return dtos.Convert((dto) => Adapt(dto))
                       ?.AsReadOnly();
        }

        public IReadOnlyList<TDto> Adapt(IReadOnlyList<TModel> models)
        {
            if (models == null)
            {
                return null;
            }

            return models.Convert((model) => Adapt(model))
                         ?.AsReadOnly();
        }

        public List<TModel> Adapt(List<TDto> dtos)
        {
            if (dtos == null)
            {
                return null;
            }

            return dtos.Convert((dto) => Adapt(dto))
                       ?.ToList();
        }

        public List<TDto> Adapt(List<TModel> models)
        {
            if (models == null)
            {
                return null;
            }

            return models.Convert((model) => Adapt(model))
                         ?.ToList();
        }

        /// <summary>
        /// Both base single-item mappings return default, which is null because of the class
        /// constraint, so without an override each element mapped by the list overloads comes out
        /// null.
        /// </summary>
        public virtual TModel Adapt(TDto dto)
        {
            return default;
        }

        public virtual TDto Adapt(TModel model)
        {
            return default;
        }
    }
}
