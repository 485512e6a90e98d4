/*
 * Rebuilds the example database, seeds three products through DataStore, then walks its operations
 * in order: an update that stamps ChangedTime, a delete inside a transaction that is rolled back,
 * and the conditional WhereIf and TakeIf filters, printing each result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVSANO.DataAccess.Example;
using EVSANO.DataAccess.Extensions;
using EVSANO.DataAccess.Impl;

using var context = new ShopContext();
context.Database.EnsureDeleted();
context.Database.EnsureCreated();
var store = new DataStore(context);
await store.CreateAsync(new Product { Name = "Pen", Price = 1.5 });
await store.CreateAsync(new Product { Name = "Book", Price = 12 });
await store.CreateAsync(new Product { Name = "Lamp", Price = 30 });

var book = await store.GetAll<Product>().FirstOrDefaultAsync(p => p.Name == "Book");
book.Price = 10;
await store.UpdateAsync(book);
Console.WriteLine($"Book now costs {book.Price}, changed at {book.ChangedTime}");

var transaction = store.BeginTransaction();
await store.DeleteAsync(book);
// Rollback undoes the delete that was already saved to the database, so the next query lists Book
// again at price 10.
transaction.Rollback();
Print("After the rolled-back delete", await store.GetAll<Product>().ToListAsync());

Print("Under 20 (WhereIf true)", await store.GetAll<Product>().WhereIf(true, p => p.Price < 20).ToListAsync());
Print("WhereIf false", await store.GetAll<Product>().WhereIf(false, p => p.Price < 20).ToListAsync());
Print("First two (TakeIf true)", await store.GetAll<Product>().OrderBy(p => p.Id).TakeIf(true, 2).ToListAsync());

static void Print(string title, List<Product> products)
{
    Console.WriteLine($"{title}: {string.Join(", ", products.Select(p => $"{p.Name} {p.Price}"))}");
}
