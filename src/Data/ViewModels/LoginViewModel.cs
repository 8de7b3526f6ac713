/*
 * Login form model; the tests post only UserName and Password.
 */
namespace ETrade.Data.ViewModels
{
    public class LoginViewModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
