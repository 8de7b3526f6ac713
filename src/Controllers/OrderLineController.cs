/*
 * Shows the lines of one order. Staff see any order's lines, while customers see only lines whose
 * order belongs to them.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace ETrade.UI.Controllers
{
    public class OrderLineController:Controller
    {
        private readonly IOrderLineDal _orderLineDal;

        public OrderLineController(IOrderLineDal orderLineDal)
        {
            _orderLineDal = orderLineDal;
        }
        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Index(int id)
        {
            var result = _orderLineDal.GetAll(x => x.OrderId == id).ToList();
            return View(result);
        }
        [Authorize(Roles = "Customer")]
        public async Task<IActionResult> IndexCustomer(int id)
        {
            var userId = User.FindFirstValue(ClaimTypes.NameIdentifier);
            // The ownership check is part of the query. A customer asking for someone else's order
            // id gets an empty list rather than an error.
            var result = _orderLineDal.GetAll(x => x.OrderId == id && x.Order.CustomerId == Convert.ToInt32(userId)).ToList();
            return View(result);
        }
    }
}
