/*
 * Tests of the cart and checkout for a visitor who is not signed in, using seeded product 1 (price
 * 45) and product 3 (price 350). The cart persists between requests because every call goes
 * through the same cookie-keeping client. Shipping and Orders are shared with the order tests;
 * Orders opens a fresh scope so it reads what the site has saved.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Entities;
using Microsoft.Extensions.DependencyInjection;

namespace ETrade.Tests
{
    public class CardTests
    {
        /// <summary>
        /// A complete shipping form whose field names must match ShippingDetails.
        /// </summary>
        internal static readonly (string, string)[] Shipping = { ("UserName", "ali"), ("City", "Ankara"), ("AdressTitle", "Ev"), ("Address", "Sokak 1") };

        /// <summary>
        /// Uses the unfiltered GetAll, so every stored order is returned.
        /// </summary>
        internal static List<Order> Orders(Site site) => site.Use(x => x.GetRequiredService<IOrderDal>().GetAll());

        [Fact]
        public async Task BuyAddsLinesAndQuantities()
        {
            using var site = new Site();
            await site.Get("/Card/Buy/1");
            await site.Get("/Card/Buy/3");
            var page = await site.Get("/Card/Buy/1");
            // [^<]* lets any currency symbol come before the price; buying product 1 twice shows
            // quantity 2.
            Assert.Matches(@"Roman</td>\s*<td>[^<]*45.00</td>\s*<td>2</td>", page);
            Assert.Matches(@"Kulaklık</td>\s*<td>[^<]*350.00</td>\s*<td>1</td>", page);
            // The cart total is 2 × 45 + 350 = 440.
            Assert.Contains("440.00", page);
        }

        [Fact]
        public async Task RemoveLowersQuantityThenDropsLine()
        {
            using var site = new Site();
            await site.Get("/Card/Buy/1");
            await site.Get("/Card/Buy/1");
            Assert.Contains("<td>2</td>", await site.Get("/Card/Index"));
            // Remove lowers the quantity by one while more than one is left.
            Assert.Contains("<td>1</td>", await site.Get("/Card/Remove/1"));
            var page = await site.Get("/Card/Remove/1");
            // Removing the last unit drops the line and leaves the empty-cart message.
            Assert.DoesNotContain("Roman", page);
            Assert.Contains("Sepetinizde Ürün yok", page);
        }

        [Fact]
        public async Task CheckoutStoresOrderAndEmptiesCart()
        {
            using var site = new Site();
            await site.Get("/Card/Buy/1");
            await site.Get("/Card/Buy/1");
            await site.Get("/Card/Buy/3");
            var page = await site.Post("/Card/Checkout", Shipping);
            var order = Assert.Single(Orders(site));
            Assert.Contains(order.OrderCode, page);
            // A fresh order starts Waiting and keeps the cart total and the shipping city.
            Assert.Equal((EnumOrderState.Waiting, 440m, "Ankara"), (order.OrderState, order.Total, order.City));
            var lines = site.Use(x => x.GetRequiredService<IOrderLineDal>().GetAll(l => l.OrderId == order.Id));
            // Line prices are unit price times quantity: product 1 stores 2 × 45 = 90.
            Assert.Equal(new[] { (1, 2, 90m), (3, 1, 350m) }, lines.Select(l => (l.ProductId, l.Quantity, l.Price)).OrderBy(l => l.ProductId));
            // Checkout clears the cart.
            Assert.Contains("Sepetinizde Ürün yok", await site.Get("/Card/Index"));
        }

        [Fact]
        public async Task CheckoutWithEmptyFieldShowsFormAndStoresNothing()
        {
            using var site = new Site();
            await site.Get("/Card/Buy/1");
            var page = await site.Post("/Card/Checkout", ("UserName", "ali"), ("City", ""), ("AdressTitle", "Ev"), ("Address", "Sokak 1"));
            // One empty field is enough to refuse the checkout and show the form again.
            Assert.Contains("Alanlar boş geçilemez!", page);
            Assert.Contains("name=\"AdressTitle\"", page);
            // The refused checkout must leave no order behind.
            Assert.Empty(Orders(site));
        }
    }
}
