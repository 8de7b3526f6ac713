/*
 * Integration tests of registration, sign-in, profile, sign-out and form checks, each against its
 * own Site with a freshly seeded database. The client follows redirects, so a finished
 * registration or a refused protected page comes back as the login form. Role and user counts are
 * read straight from Identity through a service scope.
 */
using ETrade.Data.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;

namespace ETrade.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task RegisterLoginAndProfile()
        {
            using var site = new Site();
            // Registration ends on the login page rather than signing the new user in.
            Assert.Contains("<h1>Login</h1>", await site.Register("veli"));
            await site.Login("veli");
            var profile = await site.Get("/Account/Profile");
            // Site.Register always sends the same first name, so the profile must show it.
            Assert.Contains("<dd>Veli</dd>", profile);
            Assert.Contains("<dd>veli@example.com</dd>", profile);
            Assert.True(site.Use(x =>
            {
                var users = x.GetRequiredService<UserManager<AppUser>>();
                // New accounts must get the Customer role seeded at startup.
                return users.IsInRoleAsync(users.FindByNameAsync("veli").Result!, "Customer").Result;
            }));
        }

        [Fact]
        public async Task UnknownUserIsRefused()
        {
            using var site = new Site();
            Assert.Contains("Wrong Pass or User Name", await site.Login("nobody"));
        }

        [Fact]
        public async Task LogoutEndsSession()
        {
            using var site = new Site();
            // Pages seen while signed in link to the profile; after logout that link gives way to
            // the login link.
            Assert.Contains("/Account/Profile", await site.Login("admin", "Admin123!"));
            var page = await site.Get("/Account/Logout");
            Assert.DoesNotContain("/Account/Profile", page);
            Assert.Contains("/Account/Login", page);
            // Once signed out, the protected profile page redirects back to login.
            Assert.Contains("<h1>Login</h1>", await site.Get("/Account/Profile"));
        }

        [Fact]
        public async Task MistakesGiveTheFormBack()
        {
            using var site = new Site();
            var emptyName = await site.Post("/Account/Register", ("Name", ""), ("Surname", "Kaya"), ("Email", ""), ("UserName", "ayse"), ("Password", "Pass123!"));
            Assert.Contains("The Name field is required.", emptyName);
            var weak = await site.Post("/Account/Register", ("Name", "Ayse"), ("Surname", "Kaya"), ("Email", "ayse@example.com"), ("UserName", "ayse"), ("Password", "abc"));
            Assert.Contains("value=\"ayse@example.com\"", weak);
            Assert.Contains("Passwords must be at least 6 characters.", weak);
            // Neither invalid form may create a user, so the only account left is the seeded
            // admin.
            Assert.Equal(1, site.Use(x => x.GetRequiredService<UserManager<AppUser>>().Users.Count()));
            // Empty credentials give the unfilled-fields message, not the wrong-password one.
            Assert.Contains("Not filled TextBoxes", await site.Login(""));
        }
    }
}
