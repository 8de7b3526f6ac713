/*
 * Tests of the public catalogue pages, the error handler and the AutoMapper setup on freshly
 * seeded data: products 1 to 4 in categories 1 and 2, all approved and shown on the home page.
 * Extra data is added through the repositories in a service scope before the page is fetched.
 */
using AutoMapper;
using ETrade.Dal.Abstract;
using ETrade.Data.Entities;
using ETrade.Data.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace ETrade.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task HomeShowsOnlyApprovedHomeProducts()
        {
            using var site = new Site();
            // Added with IsApproved left false, so despite IsHome it must stay off the home page;
            // the lambda returns 0 only because Use needs a result.
            site.Use(x => { x.GetRequiredService<IProductDal>().Add(new Product { Name = "Hidden", Price = 1, CategoryId = 1, IsHome = true }); return 0; });
            var page = await site.Get("/");
            Assert.Contains("Roman", page);
            // Home page items link to buying them by product id.
            Assert.Contains("/Card/Buy/3", page);
            Assert.DoesNotContain("Hidden", page);
        }

        [Fact]
        public async Task ListFiltersByCategory()
        {
            using var site = new Site();
            var all = await site.Get("/Home/List");
            // The full list links to each category, here the second seeded one.
            Assert.Contains("/Home/List/2", all);
            Assert.Contains("Roman", all);
            Assert.Contains("Klavye", all);
            var electronics = await site.Get("/Home/List/2");
            Assert.Contains("Klavye", electronics);
            // Category 2 holds only the electronics products, so the books drop out.
            Assert.DoesNotContain("Roman", electronics);
        }

        [Fact]
        public async Task DetailsShowsProduct()
        {
            using var site = new Site();
            var details = await site.Get("/Home/Details/2");
            Assert.Contains("A world atlas", details);
            // The atlas is seeded at 120, shown with two decimals.
            Assert.Contains("120.00", details);
        }

        [Fact]
        public async Task PrivacyShows()
        {
            using var site = new Site();
            Assert.Contains("<h1>Privacy</h1>", await site.Get("/Home/Privacy"));
        }

        [Fact]
        public async Task ErrorPageHandlesExceptions()
        {
            using var site = new Site();
            Assert.Contains("An error occurred", await site.Get("/Home/Error"));
            // GetAsync is used instead of Site.Get because GetStringAsync throws on a non-success
            // status.
            var response = await site.Client.GetAsync("/Home/Details/99");
            // The handler re-executes /Home/Error but keeps the 500 status of the failed request.
            Assert.Equal(500, (int)response.StatusCode);
            Assert.Contains("An error occurred", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public void GeneralMappingIsRegistered()
        {
            using var site = new Site();
            var mapper = site.Services.GetRequiredService<IMapper>();
            var view = mapper.Map<OrderView>(new Order { Id = 7, OrderCode = "abc", City = "Ankara", Total = 12.5m });
            Assert.Equal(("abc", "Ankara", 12.5m, 7), (view.OrderCode, view.City, view.Total, view.Id));
            // The mapping from view model to entity is registered as well.
            Assert.Equal("Kitap", mapper.Map<Category>(new CategoryView { Name = "Kitap" }).Name);
        }
    }
}
