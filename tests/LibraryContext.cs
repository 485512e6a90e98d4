/*
 * Models shelves holding books and gives each context instance its own in-memory SQLite database,
 * with the schema built as soon as the context is constructed.
 */
using System.Collections.Generic;
using EVSANO.DataAccess.Impl;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace EVSANO.DataAccess.Tests
{
    public class Shelf : BaseEntity<int>
    {
        public string Name { get; set; }

        /// <summary>
        /// Starts empty rather than null, so books can be added to a new shelf directly.
        /// </summary>
        public List<Book> Books { get; set; } = new List<Book>();
    }

    public class Book : BaseEntity<int>
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// The back end's own model, over an in-memory SQLite database that lives while the connection is open.
    /// </summary>
    public class LibraryContext : DbContext
    {
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");

        public DbSet<Shelf> Shelves { get; set; }

        public DbSet<Book> Books { get; set; }

        public LibraryContext()
        {
            // Opened first because EnsureCreated builds the schema on this connection, and the
            // in-memory database lasts only while the connection stays open.
            connection.Open();
            Database.EnsureCreated();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);
    }
}
