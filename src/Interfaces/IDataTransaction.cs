/*
 * Contract for an identified transaction that is committed or rolled back.
 */
using System;

namespace EVSANO.DataAccess.Interfaces
{
    public interface IDataTransaction
    {
        Guid TransactionId { get; }

        void Commit();

        void Rollback();
    }

}
