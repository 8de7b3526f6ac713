/*
 * Identity role with an int key, matching the context's key type.
 */
using Microsoft.AspNetCore.Identity;

namespace ETrade.Data.Identity
{
    public class AppRole : IdentityRole<int>
    {
    }
}
