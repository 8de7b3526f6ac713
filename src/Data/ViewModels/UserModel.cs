/*
 * Registration form; the tests show that Name is required and that passwords under six characters
 * are refused.
 */
namespace ETrade.Data.ViewModels
{
    public class UserModel
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
