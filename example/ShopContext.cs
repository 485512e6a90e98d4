using EVSANO.DataAccess.Impl;
using Microsoft.EntityFrameworkCore;

namespace EVSANO.DataAccess.Example
{
    public class Product : BaseEntity<int>
    {
        public string Name { get; set; }

        public double Price { get; set; }
    }

    /// <summary>
    /// The example's model, kept in the SQLite file shop.db in the working folder.
    /// </summary>
    public class ShopContext : DbContext
    {
        public DbSet<Product> Products { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite("Data Source=shop.db");
    }
}
