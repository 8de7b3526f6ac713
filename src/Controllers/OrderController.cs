/*
 * Lets the Admin and Employee roles list all orders and approve them, and lets the Customer role
 * list only their own orders. Ownership is matched by comparing CustomerId with the integer form
 * of the signed-in user's id. Checkout stores CustomerId from that same id, so the two match.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using ETrade.Data.Identity;
using ETrade.Data.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace ETrade.UI.Controllers
{
    public class OrderController : Controller
    {
        private readonly ETradeContext _context;
        private readonly IOrderDal _orderDal;
        private readonly IOrderLineDal _orderLineDal;
        private readonly UserManager<AppUser> _user;
        public OrderController(ETradeContext context, IOrderDal orderDal, IOrderLineDal orderLineDal, UserManager<AppUser> user)
        {
            _context = context;
            _orderDal = orderDal;
            _orderLineDal = orderLineDal;
            _user = user;
        }
        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Index()
        {
            
            var result =  _orderDal.GetAll();
            if (result == null)
            {
                // A null result and an empty list both end in a ProblemDetails response, with
                // status 500 by default, instead of the view.
                return Problem("Completed Orders");
            }

            if (!(result.Count > 0))
            {
                return Problem("No Orders");
            }

            return View(result);
        }
        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Approve(int id)
        {
            var order = _orderDal.Get(id);
            // Approval records the approving user's name and sets the state to Approved, then
            // saves through the data layer.
            order.WhoApproved = User.Identity.Name;
            order.OrderState = EnumOrderState.Approved;
            _orderDal.Update(order);
            return RedirectToAction("Index");
        }
        [Authorize(Roles = "Customer")]
        public async Task<IActionResult> UserOrders()
        {
            var userId = _user.GetUserId(User);
            // Keeps only orders whose CustomerId equals the user's id claim converted to int.
            var result = _orderDal.GetAll(x=>x.CustomerId == Convert.ToInt32(userId)).ToList();
            var orderModel = new List<OrderView>();
            
            // Each order is copied by hand into an OrderView. Order lines and the address fields
            // other than AddressTitle and City are not carried over.
            foreach (var item in result)
            {
                var order = new OrderView()
                {
                    AddressTitle = item.AddressTitle,
                    City = item.City,
                    OrderCode = item.OrderCode,
                    OrderState = item.OrderState,
                    UserName = item.UserName,
                    Total = item.Total,
                    OrderDate = item.OrderDate,
                    Id = item.Id
                };
                 orderModel.Add(order);
            }
            
            return View(orderModel);
        }
    }
}
