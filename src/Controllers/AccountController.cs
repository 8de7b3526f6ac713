/*
 * Handles sign-in, registration, sign-out and the profile page on top of ASP.NET Core Identity.
 * Login and Register each have a GET and a POST. The GET sends a user whose identity already has a
 * name to Home/List. The POST checks the model state before it calls Identity. Register creates
 * the user and then adds the "Customer" role, and it redirects to the login form only when both
 * steps succeed. A session starts only through the Login POST.
 */
using ETrade.Data.Identity;
using ETrade.Data.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace ETrade.UI.Controllers
{
    public class AccountController : Controller
    {

        private readonly UserManager<AppUser> _userManager;
        private readonly SignInManager<AppUser> _signInManager;
        private readonly RoleManager<AppRole> _roleManager;
        public AccountController(UserManager<AppUser> userManager, SignInManager<AppUser> signInManager, RoleManager<AppRole> roleManager)
        {
            _userManager = userManager;
            _signInManager = signInManager;
            _roleManager = roleManager;
        }

        public IActionResult Login()
        {
            if (User.Identity.Name != null)
            {
                return RedirectToAction("List", "Home");
            }
            return View(new LoginViewModel());
        }

        [HttpPost]
        public async Task<IActionResult> Login(LoginViewModel login)
        {
            if (!ModelState.IsValid)
            {
                ModelState.AddModelError("", "Not filled TextBoxes");
                return View(login);
            }
            AppUser user = await _userManager.FindByNameAsync(login.UserName);
            if (user != null)
            {


                // The last argument turns lockout on, so failed passwords count toward locking the
                // account. An unknown user name and a wrong password both fall through to the same
                // message below.
                var result = await _signInManager.PasswordSignInAsync(user, login.Password, login.RememberMe, true);
                if (result.Succeeded)
                {
                    return RedirectToAction("List", "Home");
                }
            }
            ModelState.AddModelError("", "Wrong Pass or User Name");
            return View(login);
        }

        public IActionResult Index()
        {
            return View();
        }
        public IActionResult Register()
        {
			if (User.Identity.Name != null) return RedirectToAction("List", "Home");
			return View(new UserModel());
        }

        [HttpPost]
        public async Task<IActionResult> Register(UserModel user)
        {

            // The entity is built before the model state check, so it is created even for an
            // invalid form and then thrown away.
            AppUser appUser = new AppUser()
            {
                NormalizedUserName = user.Name?.ToUpper(),
                NormalizedEmail = user.Email?.ToUpper(),
                SecurityStamp = "AtKafasi",
                Surname = user.Surname,
                UserName = user.UserName,
                Email = user.Email,
                PhoneNumber = "",
                TwoFactorEnabled = false,
                LockoutEnabled = false,
                AccessFailedCount = 0,
                PhoneNumberConfirmed = true,
                EmailConfirmed = true,
                PasswordHash = user.Password,
                Name = user.Name,
            };
            if(!ModelState.IsValid)
            {
                return View(user);
            }
            var result = await _userManager.CreateAsync(user: appUser, user.Password);
            // If creation fails, the role step is skipped and role takes the creation result, so
            // the loop below shows the creation errors. If creation succeeds but adding the role
            // fails, the role errors are shown and the created user stays in the store.
            var role = result.Succeeded ? await _userManager.AddToRoleAsync(appUser, "Customer") : result;
            if (result.Succeeded && role.Succeeded)
            {
                //yönlendirme
                return RedirectToAction("Login", "Account");
            }
           
            foreach (var error in role.Errors) ModelState.AddModelError("", error.Description);
     
            return View(user);
        }

        public async Task<IActionResult> Logout()
        {
            await _signInManager.SignOutAsync();
            return RedirectToAction("List", "Home");
        }

        [Authorize]
        public IActionResult Profile()
        {
            // Matches the signed-in user by UserName. SingleOrDefault throws if more than one user
            // has that name.
            var user = _userManager.Users.SingleOrDefault(x => x.UserName == User.Identity.Name);
            ProfileView userModel = new ProfileView()
            {
                Name = user.Name,
                Surname = user.Surname,
                Email = user.Email,
                UserName = user.UserName,
                PhoneNumber = user.PhoneNumber
            };
            return View(userModel);
        }
    }
}
