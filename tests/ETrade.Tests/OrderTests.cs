/*
 * Tests of order approval and order visibility by role, each order built through the real
 * register, sign-in, cart and checkout pages. A later sign-in on the same Site replaces the
 * current user, so the signed-in account is always whoever logged in last.
 */
using ETrade.Data.Entities;

namespace ETrade.Tests
{
    public class OrderTests
    {
        // A new customer orders one product and stays signed in.
        private static async Task<Order> Checkout(Site site, string customer, int product)
        {
            await site.Register(customer);
            await site.Login(customer);
            await site.Get($"/Card/Buy/{product}");
            await site.Post("/Card/Checkout", CardTests.Shipping);
            // Takes the last stored order as the one just placed.
            return CardTests.Orders(site).Last();
        }

        [Fact]
        public async Task StaffListsApprovesAndReadsLines()
        {
            using var site = new Site();
            var order = await Checkout(site, "ayse", 4);
            // Staff actions run as the seeded admin.
            await site.Login("admin", "Admin123!");
            var page = await site.Get($"/Order/Approve/{order.Id}");
            // The approved row shows Approved and then the approver's user name, after the code
            // and four other cells.
            Assert.Matches($@"{order.OrderCode}</td>(\s*<td>[^<]*</td>){{4}}\s*<td>Approved</td>\s*<td>admin</td>", page);
            // The staff line view lists product 4 with quantity 1.
            Assert.Contains("<td>Klavye</td><td>1</td>", await site.Get($"/OrderLine/Index/{order.Id}"));
        }

        [Fact]
        public async Task CustomerSeesOnlyOwnOrders()
        {
            using var site = new Site();
            var other = await Checkout(site, "ayse", 4);
            // The second checkout leaves the second customer signed in.
            var own = await Checkout(site, "mehmet", 1);
            var page = await site.Get("/Order/UserOrders");
            Assert.Contains(own.OrderCode, page);
            Assert.DoesNotContain(other.OrderCode, page);
            Assert.Contains("<td>Roman</td><td>1</td>", await site.Get($"/OrderLine/IndexCustomer/{own.Id}"));
            // The customer line view shows nothing for another customer's order.
            Assert.DoesNotContain("Klavye", await site.Get($"/OrderLine/IndexCustomer/{other.Id}"));
        }

        [Fact]
        public async Task CustomerIsKeptOutOfAllOrders()
        {
            using var site = new Site();
            var order = await Checkout(site, "ayse", 4);
            var response = await site.Client.GetAsync("/Order/Index");
            // The redirect is followed, so the final request path shows where the customer ended
            // up.
            Assert.Equal("/Account/AccessDenied", response.RequestMessage!.RequestUri!.AbsolutePath);
            Assert.DoesNotContain(order.OrderCode, await response.Content.ReadAsStringAsync());
        }
    }
}
