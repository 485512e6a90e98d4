/*
 * Entity contracts: required creation and change timestamps, plus a keyed variant with an
 * equatable key.
 */
using System;

namespace EVSANO.DataAccess.Interfaces
{
    public interface IEntity<TKey> : IEntity where TKey : IEquatable<TKey>
    {
        TKey Id { get; set; }

    }

    public interface IEntity
    {

        DateTime CreationTime { get; set; }
        DateTime ChangedTime { get; set; }
    }
}
