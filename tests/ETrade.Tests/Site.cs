/*
 * Test host that starts Program in memory with its own SQLite file in a new temporary folder, so
 * each instance seeds a fresh database. One lazily created client keeps cookies and follows
 * redirects for every call, carrying sign-in and cart state from one request to the next. Use runs
 * code against scoped services, and disposal stops the host before deleting the folder.
 */
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace ETrade.Tests
{
    // The site as Program wires it, over HTTP, on a fresh SQLite file of its own.
    public class Site : WebApplicationFactory<Program>
    {
        /// <summary>
        /// A new folder per instance keeps tests that run in parallel from sharing a database file.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("etrade").FullName;
        private HttpClient? _client;

        /// <summary>
        /// Created once, so every request shares the same cookies.
        /// </summary>
        public HttpClient Client => _client ??= CreateClient();

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Overrides the ETrade connection string before Program reads it for AddDbContext.
            builder.UseSetting("ConnectionStrings:ETrade", $"Data Source={_folder}/etrade.db");
        }

        // Pages come back decoded, as a browser shows them.
        public async Task<string> Get(string url) => WebUtility.HtmlDecode(await Client.GetStringAsync(url));

        public async Task<string> Post(string url, params (string Name, string Value)[] fields)
        {
            // The status is not checked, so error pages and forms with validation messages both
            // come back as text.
            var response = await Client.PostAsync(url, new FormUrlEncodedContent(fields.Select(x => KeyValuePair.Create(x.Name, x.Value))));
            return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
        }

        public Task<string> Register(string userName)
        {
            return Post("/Account/Register", ("Name", "Veli"), ("Surname", "Kaya"), ("Email", $"{userName}@example.com"), ("UserName", userName), ("Password", "Pass123!"));
        }

        public Task<string> Login(string userName, string password = "Pass123!") => Post("/Account/Login", ("UserName", userName), ("Password", password));

        /// <summary>
        /// A new scope gives fresh scoped services such as the context and repositories, disposed
        /// when action returns, so action must finish its work before then.
        /// </summary>
        public T Use<T>(Func<IServiceProvider, T> action)
        {
            using var scope = Services.CreateScope();
            return action(scope.ServiceProvider);
        }

        protected override void Dispose(bool disposing)
        {
            // The host is disposed first so the database file is released before the folder is
            // deleted.
            base.Dispose(disposing);
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }
    }
}
