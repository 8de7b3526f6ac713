/*
 * Configures and starts the shop: services, a one-time seeding of a fresh SQLite database, then
 * the request pipeline. The context and the repositories are registered per request scope, so all
 * repositories in one request share one ETradeContext and its tracked entities. Seeding runs in
 * its own scope before any request is served, and the tests rely on the ids it produces.
 */
using ETrade.Dal.Abstract;
using ETrade.Dal.Concrete;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using ETrade.Data.Identity;
using ETrade.UI.Mapping;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddDbContext<ETradeContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("ETrade")));
builder.Services.AddIdentity<AppUser, AppRole>().AddEntityFrameworkStores<ETradeContext>();
// Session state needs a distributed cache, and the in-memory one keeps sessions only while the
// process runs.
builder.Services.AddDistributedMemoryCache();
builder.Services.AddSession();
builder.Services.AddScoped<ICategoryDal, CategoryDal>();
builder.Services.AddScoped<IProductDal, ProductDal>();
builder.Services.AddScoped<IOrderDal, OrderDal>();
builder.Services.AddScoped<IOrderLineDal, OrderLineDal>();
// Scans the assembly that holds GeneralMapping for AutoMapper profiles.
builder.Services.AddAutoMapper(typeof(GeneralMapping));
builder.Services.AddControllersWithViews();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<ETradeContext>();
    // EnsureCreated returns true only when it has just created the database, so roles, the admin
    // account and the catalogue are seeded exactly once per database file.
    if (context.Database.EnsureCreated())
    {
        var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<AppRole>>();
        foreach (var role in new[] { "Admin", "Employee", "Customer" })
        {
            await roleManager.CreateAsync(new AppRole { Name = role });
        }
        var userManager = scope.ServiceProvider.GetRequiredService<UserManager<AppUser>>();
        var admin = new AppUser { UserName = "admin", Email = "admin@etrade.local", Name = "Admin", Surname = "ETrade" };
        // The admin account gets a fixed starting password, which the tests use to sign in.
        await userManager.CreateAsync(admin, "Admin123!");
        await userManager.AddToRoleAsync(admin, "Admin");

        var books = new Category { Name = "Kitap", Description = "Books" };
        var electronics = new Category { Name = "Elektronik", Description = "Electronics" };
        context.Categories.AddRange(books, electronics);
        // This save assigns the category ids that the products below reference; before it,
        // books.Id and electronics.Id are still 0.
        context.SaveChanges();
        context.Products.AddRange(
            new Product { Name = "Roman", Description = "A novel", Price = 45, CategoryId = books.Id, IsApproved = true, IsHome = true },
            new Product { Name = "Atlas", Description = "A world atlas", Price = 120, CategoryId = books.Id, IsApproved = true, IsHome = true },
            new Product { Name = "Kulaklık", Description = "Headphones", Price = 350, CategoryId = electronics.Id, IsApproved = true, IsHome = true },
            new Product { Name = "Klavye", Description = "Keyboard", Price = 500, CategoryId = electronics.Id, IsApproved = true, IsHome = true });
        // On a fresh file the tests expect the categories to get ids 1 and 2 and these products
        // ids 1 to 4 in listed order.
        context.SaveChanges();
    }
}

// Placed first so that exceptions thrown further down the pipeline re-execute /Home/Error.
app.UseExceptionHandler("/Home/Error");
app.UseRouting();
app.UseSession();
app.UseAuthentication();
// Authorization must follow UseRouting and UseAuthentication so it sees both the chosen endpoint
// and the signed-in user.
app.UseAuthorization();
app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Home}/{action=Index}/{id?}");

app.Run();

public partial class Program { }
