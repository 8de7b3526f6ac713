/*
 * Tests of admin category management on a site whose seed already holds categories 1 and 2, so the
 * first category added here gets id 3.
 */
namespace ETrade.Tests
{
    public class CategoryTests
    {
        [Fact]
        public async Task CreateEditDelete()
        {
            using var site = new Site();
            // A post made without signing in is redirected to the login form.
            Assert.Contains("<h1>Login</h1>", await site.Post("/Category/Create", ("Name", "Oyuncak"), ("Description", "Toys")));
            await site.Login("admin", "Admin123!");
            // An empty name is refused with a validation message once signed in.
            Assert.Contains("İsim sadasd Boş Geçilemez.", await site.Post("/Category/Create", ("Name", ""), ("Description", "Toys")));
            Assert.Contains("<td>Toys</td>", await site.Post("/Category/Create", ("Name", "Oyuncak"), ("Description", "Toys")));
            Assert.Contains("value=\"Oyuncak\"", await site.Get("/Category/Edit/3"));
            // The edit posts the id back so the existing row is updated, and the answer is the
            // list showing the new description.
            Assert.Contains("<td>Games</td>", await site.Post("/Category/Edit", ("Id", "3"), ("Name", "Oyun"), ("Description", "Games")));
            // Delete answers with the list, which no longer contains the edited category.
            Assert.DoesNotContain("Games", await site.Get("/Category/Delete/3"));
        }

        [Fact]
        public async Task EditOfUnknownIdShowsError()
        {
            using var site = new Site();
            await site.Login("admin", "Admin123!");
            // Editing an id that does not exist ends on the error page.
            Assert.Contains("An error occurred", await site.Get("/Category/Edit/99"));
        }
    }
}
