/*
 * Generic entity base holding a typed Id plus creation and change timestamps.
 */
using System;
using EVSANO.DataAccess.Interfaces;

namespace EVSANO.DataAccess.Impl
{
    public class BaseEntity<TKey> : IEntity<TKey> where TKey : IEquatable<TKey>
    {
        public TKey Id { get; set; }

        public virtual DateTime ChangedTime { get; set; }

        /// <summary>
        /// Set from local time at construction.
        /// </summary>
        public virtual DateTime CreationTime { get; set; } = DateTime.Now;
    }
}
