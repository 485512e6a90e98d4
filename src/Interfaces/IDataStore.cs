/*
 * Contract for a generic entity store: async lookup by key, queryable reads, and async create,
 * update and delete.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EVSANO.DataAccess.Interfaces
{
    public interface IDataStore
    {

        Task<T> GetAsync<T, TKey>(TKey id) where T : class, IEntity<TKey> where TKey : IEquatable<TKey>;

        IQueryable<T> GetAll<T>() where T : class, IEntity;

        /// <summary>
        /// Unlike GetAll, T needs no IEntity constraint here.
        /// </summary>
        IQueryable<T> GetAllByType<T>(Type type) where T : class;

        Task UpdateAsync<T>(T entity) where T : class, IEntity;

        Task DeleteAsync<T>(T entity) where T : class, IEntity;

        Task CreateAsync<T>(T entity) where T : class, IEntity;
    }
}
