/*
 * Profile details shown for the signed-in user; every field is nullable.
 */
namespace ETrade.Data.ViewModels
{
    public class ProfileView
    {
        public string? Name { get; set; }
        public string? Surname { get; set; }
        public string? Email { get; set; }
        public string? UserName { get; set; }
        public string? PhoneNumber { get; set; }
    }
}
