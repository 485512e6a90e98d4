/*
 * Exercises DataStore against a LibraryContext of shelves and books. Most tests seed through
 * CreateAsync and clear the change tracker, so the next read comes from the database rather than
 * from objects in memory. Each test then checks one area: reading by key, updating, deleting, the
 * conditional query helpers, Include, queries by runtime type, or transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EVSANO.DataAccess.Extensions;
using EVSANO.DataAccess.Impl;
using EVSANO.DataAccess.Interfaces;
using Xunit;

namespace EVSANO.DataAccess.Tests
{
    public class DataStoreTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each Fact, so every test gets its own
        /// context and store.
        /// </summary>
        private readonly LibraryContext context = new LibraryContext();
        private readonly DataStore store;

        public DataStoreTests()
        {
            store = new DataStore(context);
        }

        /// <summary>
        /// Shelves A (with two books), B and C, then forgets them so that reads go to the database.
        /// </summary>
        private async Task<Shelf> Seed()
        {
            var shelf = new Shelf { Name = "A", Books = { new Book { Title = "One" }, new Book { Title = "Two" } } };
            await store.CreateAsync(shelf);
            await store.CreateAsync(new Shelf { Name = "B" });
            await store.CreateAsync(new Shelf { Name = "C" });
            context.ChangeTracker.Clear();
            return shelf;
        }

        private Task<List<string>> Names(IQueryable<Shelf> query) => query.OrderBy(s => s.Name).Select(s => s.Name).ToListAsync();

        [Fact]
        public async Task CreateThenGetReadsTheRowBack()
        {
            var shelf = await Seed();
            var read = await store.GetAsync<Shelf, int>(shelf.Id);
            // NotSame proves the row was read from the database, which holds only because Seed
            // cleared the tracker; otherwise FindAsync would return the seeded object.
            Assert.NotSame(shelf, read);
            Assert.Equal("A", read.Name);
            Assert.Equal(shelf.CreationTime, read.CreationTime);
            Assert.Null(await store.GetAsync<Shelf, int>(999));
        }

        [Fact]
        public async Task UpdateSavesTheChangeAndStampsChangedTime()
        {
            var shelf = await Seed();
            var before = DateTime.Now;
            shelf.Name = "Z";
            await store.UpdateAsync(shelf);
            // Clears tracking so the read below loads the saved row, not the edited object in
            // memory.
            context.ChangeTracker.Clear();
            var read = await store.GetAsync<Shelf, int>(shelf.Id);
            Assert.Equal("Z", read.Name);
            Assert.InRange(read.ChangedTime, before, DateTime.Now);
        }

        [Fact]
        public async Task DeleteRemovesJustThatRow()
        {
            await Seed();
            await store.DeleteAsync(await store.GetAll<Shelf>().FirstOrDefaultAsync(s => s.Name == "B"));
            Assert.Equal(new[] { "A", "C" }, await Names(store.GetAll<Shelf>()));
        }

        [Fact]
        public async Task WhereIfAndTakeIfApplyOnlyWhenTheConditionHolds()
        {
            await Seed();
            Assert.Equal(new[] { "B" }, await Names(store.GetAll<Shelf>().WhereIf(true, s => s.Name == "B")));
            // With a false condition WhereIf leaves the query unchanged, so all three seeded
            // shelves come back.
            Assert.Equal(3, (await Names(store.GetAll<Shelf>().WhereIf(false, s => s.Name == "B"))).Count);
            // TakeIf(true, 2) keeps the first two of the sorted shelves, A and B.
            Assert.Equal(new[] { "A", "B" }, await Names(store.GetAll<Shelf>().OrderBy(s => s.Name).TakeIf(true, 2)));
            Assert.Equal(3, (await Names(store.GetAll<Shelf>().TakeIf(false, 2))).Count);
        }

        [Fact]
        public async Task IncludeAndFirstOrDefaultAsyncLoadWhatIsAsked()
        {
            await Seed();
            var shelf = await store.GetAll<Shelf>().Include(s => s.Books).FirstOrDefaultAsync(s => s.Name == "A");
            Assert.Equal(2, shelf.Books.Count);
            context.ChangeTracker.Clear();
            // Without Include the books are not loaded, so after the tracker is cleared the same
            // shelf A shows an empty collection.
            var first = await store.GetAll<Shelf>().OrderBy(s => s.Name).FirstOrDefaultAsync();
            Assert.Equal("A", first.Name);
            Assert.Empty(first.Books);
            Assert.Null(await store.GetAll<Shelf>().FirstOrDefaultAsync(s => s.Name == "none"));
            Assert.Null(await store.GetAll<Shelf>().WhereIf(true, s => s.Name == "none").FirstOrDefaultAsync());
        }

        [Fact]
        public async Task GetAllByTypeQueriesTheRuntimeType()
        {
            await Seed();
            // The Book set can be viewed as IQueryable of IEntity, so the cast succeeds and
            // returns the two books seeded on shelf A; viewing it as Shelf fails the cast at once.
            var books = await store.GetAllByType<IEntity>(typeof(Book)).ToListAsync();
            Assert.Equal(2, books.Count);
            Assert.Throws<InvalidCastException>(() => store.GetAllByType<Shelf>(typeof(Book)));
        }

        [Fact]
        public async Task RolledBackWritesAreGoneAndCommittedOnesStay()
        {
            var transaction = store.BeginTransaction();
            await store.CreateAsync(new Shelf { Name = "Gone" });
            // Rollback removes the saved Gone row from the database, and clearing the tracker
            // drops that object, so only Kept remains after the commit.
            transaction.Rollback();
            context.ChangeTracker.Clear();
            transaction = store.BeginTransaction();
            await store.CreateAsync(new Shelf { Name = "Kept" });
            transaction.Commit();
            Assert.Equal(new[] { "Kept" }, await Names(store.GetAll<Shelf>()));
        }
    }
}
