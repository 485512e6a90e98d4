/*
 * Exposes one DbContext through generic create, read, update and delete calls plus transactions.
 * Reads hand back the context's sets as IQueryable, so callers can add filters before any query
 * runs. Each write calls SaveChangesAsync at once. A write made after BeginTransaction therefore
 * lands inside that open transaction until it is committed or rolled back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EVSANO.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace EVSANO.DataAccess.Impl
{
    /// <summary>
    /// IDataStore over the DbContext that the back end hands in; every write is saved at once.
    /// </summary>
    public class DataStore : IDataStore
    {
        private readonly DbContext context;

        public DataStore(DbContext context)
        {
            this.context = context;
        }

        public async Task<T> GetAsync<T, TKey>(TKey id) where T : class, IEntity<TKey> where TKey : IEquatable<TKey>
        {
            // FindAsync checks the entities the context already tracks before it queries, and it
            // yields null when no row has the key.
            return await context.Set<T>().FindAsync(id);
        }

        public IQueryable<T> GetAll<T>() where T : class, IEntity
        {
            return context.Set<T>();
        }

        /// <summary>
        /// EF Core has no Set(Type), so Set&lt;TEntity&gt;() is called for the runtime type.
        /// </summary>
        public IQueryable<T> GetAllByType<T>(Type type) where T : class
        {
            var set = typeof(DbContext).GetMethod(nameof(DbContext.Set), Type.EmptyTypes).MakeGenericMethod(type);
            return (IQueryable<T>)set.Invoke(context, null);
        }

        public async Task UpdateAsync<T>(T entity) where T : class, IEntity
        {
            // ChangedTime is set before Update, so the saved row carries the local time of this
            // call.
            entity.ChangedTime = DateTime.Now;
            context.Set<T>().Update(entity);
            await context.SaveChangesAsync();
        }

        public async Task DeleteAsync<T>(T entity) where T : class, IEntity
        {
            context.Set<T>().Remove(entity);
            await context.SaveChangesAsync();
        }

        public async Task CreateAsync<T>(T entity) where T : class, IEntity
        {
            await context.Set<T>().AddAsync(entity);
            await context.SaveChangesAsync();
        }

        public IDataTransaction BeginTransaction()
        {
            return new DataTransaction(context.Database.BeginTransaction());
        }
    }
}
