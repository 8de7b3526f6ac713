/*
 * Identity user with an int key plus optional first and last names.
 */
using Microsoft.AspNetCore.Identity;

namespace ETrade.Data.Identity
{
    public class AppUser : IdentityUser<int>
    {
        public string? Name { get; set; }
        public string? Surname { get; set; }
    }
}
