/*
 * Declares an asynchronous cache contract in which the entity type T selects what is stored. Every
 * method requires T to be a class with a parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelteZo.Repository.Cache
{
    public interface ICacheService
    {
        Task<IReadOnlyList<T>> GetAllAsync<T>() where T : class, new();

        Task<int> InsertAsync<T>(T data) where T : class, new();

        Task InsertAsync<T>(IEnumerable<T> data) where T : class, new();

        /// <summary>
        /// Rows are deleted by a string id.
        /// </summary>
        Task<int> DeleteAsync<T>(String id) where T : class, new();

        Task<int> DeleteAllAsync<T>()
            where T : class, new();

        Task<int> UpdateAsync<T>(T data) where T : class, new();

        Task InitializeAsync();

        Task<T> GetAsync<T>(Func<T, bool> predicate) where T : class, new();
    }
}
