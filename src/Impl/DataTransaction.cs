/*
 * Passes the identifier, Commit and Rollback straight to the wrapped EF Core transaction and keeps
 * no state of its own.
 */
using System;
using EVSANO.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore.Storage;

namespace EVSANO.DataAccess.Impl
{
    /// <summary>
    /// IDataTransaction over an EF Core transaction, as DataStore.BeginTransaction hands it out.
    /// </summary>
    public class DataTransaction : IDataTransaction
    {
        private readonly IDbContextTransaction transaction;

        public DataTransaction(IDbContextTransaction transaction)
        {
            this.transaction = transaction;
        }

        public Guid TransactionId => transaction.TransactionId;

        public void Commit()
        {
            transaction.Commit();
        }

        public void Rollback()
        {
            transaction.Rollback();
        }
    }
}
