using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EVSANO.DataAccess.Extensions
{
    /// <summary>
    /// 扩展
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// 条件查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="condition"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, System.Linq.Expressions.Expression<Func<T, bool>> predicate)
        {
            // The condition is checked once, at call time, on the client. It is never translated
            // into the query. When it is false, the predicate is not attached and the same query
            // object is returned. For example, WhereIf(name != null, x => x.Name == name) adds no
            // filter when name is null, instead of matching rows whose Name is null. Several calls
            // can be chained, and the filters that are attached combine as AND.
            return condition ? query.Where(predicate) : query;
        }

        /// <summary>
        /// 条件取值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="condition"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IQueryable<T> TakeIf<T>(this IQueryable<T> query, bool condition, int count)
        {
            // As with WhereIf, the limit is added only when the condition holds, so a false
            // condition returns every row. A count of 0 with a true condition gives an empty
            // result. Without an OrderBy earlier in the query, which rows Take keeps is not
            // defined, so paging needs an explicit order.
            return condition ? query.Take(count) : query;
        }

        /// <summary>
        /// 包含
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="source"></param>
        /// <param name="navigationPropertyPath"></param>
        /// <returns></returns>
        public static IIncludableQueryable<TEntity, TProperty> Include<TEntity, TProperty>(
            [NotNull] this IQueryable<TEntity> source, [NotNull] System.Linq.Expressions.Expression<Func<TEntity, TProperty>> navigationPropertyPath)
            where TEntity : class => EntityFrameworkQueryableExtensions.Include(source, navigationPropertyPath);


        /// <summary>
        /// 查询指定内容或
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<TSource> FirstOrDefaultAsync<TSource>(
            [NotNull] this IQueryable<TSource> source,
            [NotNull] System.Linq.Expressions.Expression<Func<TSource, bool>> predicate,
            CancellationToken cancellationToken = default)
            => await EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(source, predicate, cancellationToken);

        /// <summary>
        /// 查询指定内容或
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<TSource> FirstOrDefaultAsync<TSource>([NotNull] this IQueryable<TSource> source, CancellationToken cancellationToken = default)
            => await EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(source, cancellationToken);

        /// <summary>
        /// 查询列表
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<List<TSource>> ToListAsync<TSource>([NotNull] this IQueryable<TSource> source, CancellationToken cancellationToken = default)
            => await EntityFrameworkQueryableExtensions.ToListAsync(source, cancellationToken);

    }
}
