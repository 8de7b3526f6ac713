/*
 * Database context that joins the Identity tables for AppUser and AppRole, keyed by int, with the
 * category, product, order and order line tables. The int type argument must match the key type
 * that AppUser and AppRole derive from.
 */
using ETrade.Data.Entities;
using ETrade.Data.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace ETrade.Data.Context
{
    public class ETradeContext : IdentityDbContext<AppUser, AppRole, int>
    {
        public ETradeContext(DbContextOptions<ETradeContext> options) : base(options)
        {
        }

        public DbSet<Category> Categories { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderLine> OrderLines { get; set; }
    }
}
