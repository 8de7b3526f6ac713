/*
 * Keeps a shopping cart as a List<CardItem> stored as JSON in the session under the key "Card",
 * and turns it into an order at checkout. Buy adds one unit or increments an existing line, and
 * Remove decrements or drops a line. Both use isExists to find a line by product id and write the
 * whole list back with SetObjectAsJson after the change. The checkout POST builds an Order with
 * one OrderLine per cart item, saves it through the order data layer, empties the session cart and
 * redirects to Completed with the order's values.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using ETrade.Data.Helpers;
using ETrade.Data.Identity;
using ETrade.Data.ViewModels;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;

namespace ETrade.UI.Controllers
{
    public class CardController : Controller
    {
        private readonly ETradeContext _context;
        private readonly IOrderDal _orderDal;
        private readonly IOrderLineDal _orderLineDal;
        private readonly IProductDal _productDal;
        private readonly UserManager<AppUser> _user;
        public CardController(IOrderDal orderDal, IProductDal productDal, IOrderLineDal orderLineDal, UserManager<AppUser> user)
        {
            _orderDal = orderDal;
            _productDal = productDal;
            _orderLineDal = orderLineDal;
            _user = user;
        }

        public IActionResult Index()
        {
            var liste = SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card");
            // A missing cart and an empty cart are treated alike: the view gets the list as read,
            // null or empty, along with an error message.
            if (liste == null || !(liste.Count > 0))
            {
                ModelState.AddModelError("", "Sepetinizde Ürün yok");
                return View(liste);
            }

            // Sums price times quantity over all lines and formats the result as currency in the
            // current culture. For example, lines of 10 × 3 and 5 × 1 give 35.
            ViewBag.Total = liste.Sum(x => x.Product.Price * x.Quantity).ToString("c");
            // Count holds the number of distinct lines, not units. The example above gives 2.
            SessionHelper.Count = liste.Count; 

            return View(liste);
        }

        public IActionResult Buy(int id)
        {
            // On the first purchase there is no cart in the session yet, so a new list with a
            // single line of quantity 1 is stored.
            if (SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card") == null)
            {
                List<CardItem> cards = new List<CardItem>();
                cards.Add(new CardItem()
                {
                    Product = _productDal.Get(id),
                    Quantity = 1
                });
                SessionHelper.SetObjectAsJson(HttpContext.Session, "Card", cards);
            }
            else
            {
                List<CardItem> card = SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card");
                int isExistIndex = isExists(card, id);
                // A negative index means the product is not in the cart yet. Otherwise only the
                // quantity grows and the stored product data from the first add is kept.
                if (isExistIndex < 0)
                {
                    card.Add(new CardItem
                    {
                        Product = _productDal.Get(id),
                        Quantity = 1
                    });
                }
                else
                {
                    card[isExistIndex].Quantity++;
                }
                SessionHelper.SetObjectAsJson(HttpContext.Session, "Card", card);
            }
            return RedirectToAction("Index");

        }

        /// <summary>
        /// Scans the lines in order and returns the index of the first line whose product Id equals
        /// id, or -1 if there is none.
        /// </summary>
        private int isExists(List<CardItem> cart, int id)
        {
            for (int i = 0; i < cart.Count; i++)
            {
                if (cart[i].Product.Id.Equals(id))
                {
                    return i;
                }
            }
            return -1;
        }
        public IActionResult Remove(int id)
        {
            List<CardItem> card = SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card");
            if (card == null)
            {
                return RedirectToAction("Index");
            }
            int index = isExists(card, id);
            if (index < 0)
            {
                return RedirectToAction("Index");
            }
            // Removes one unit at a time and drops the line when its last unit goes, so a line
            // never stays in the cart with quantity 0.
            if (card[index].Quantity > 1)
            {
                card[index].Quantity--;
            }
            else
            {
                card.RemoveAt(index);
            }

            SessionHelper.SetObjectAsJson(HttpContext.Session, "Card", card);
            return RedirectToAction("Index");
        }

        [HttpGet]
        public IActionResult Checkout()
        {
            var cart = SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card");
            // Checkout is only reachable with a non-empty cart; otherwise the user goes back to
            // the cart page.
            if (cart == null || cart.Count < 1) return RedirectToAction("Index");
            if (User.Identity != null)
            {
                var user = _user.GetUserAsync(User);
            }

            return View(new ShippingDetails());
        }

        [HttpPost]
        public IActionResult Checkout(ShippingDetails shipping)
        {

            string orderCode = "";
            Order order = new Order();
            var cart = SessionHelper.GetObjectFromJson<List<CardItem>>(HttpContext.Session, "Card");

            // Validation runs before the cart is checked, and its error is attached to the City
            // field.
            if (!ModelState.IsValid)
            {
                ModelState.AddModelError("City", "Alanlar boş geçilemez!");
                return View(shipping);
            }
            // With no cart, only an error is added and the order stays empty. Its OrderCode is
            // then null, so the redirect ends in Completed sending the user back to Index.
            if (cart == null)
            {
                ModelState.AddModelError("", "Sepetinizde Ürün yok");
            }
            else
            {
                var userId = _user.GetUserId(User);
                // Format "N" gives 32 hex digits without hyphens.
                orderCode = Guid.NewGuid().ToString("N");
                order.Total = cart.Sum(x => x.Quantity * x.Product.Price);
                order.City = shipping.City;
                order.AddressTitle = shipping.AdressTitle;
                order.Address = shipping.Address;
                order.OrderState = EnumOrderState.Waiting;
                order.OrderDate = DateTime.Now;
                order.UserName = shipping.UserName;
                order.OrderCode = orderCode;
                order.OrderLines = new List<OrderLine>();
                order.WhoApproved = "";
                // GetUserId returns the NameIdentifier claim as a string. Convert.ToInt32 turns it
                // into the customer id, and a null string becomes 0.
                order.CustomerId = Convert.ToInt32(userId);
                foreach (var item in cart)
                {
                    var orderLine = new OrderLine();
                    // The line Price holds the extended amount, not the unit price. For example, a
                    // unit price of 12.50 and a quantity of 2 give 25.00.
                    orderLine.Price = item.Product.Price * item.Quantity;
                    orderLine.Quantity = item.Quantity;
                    orderLine.ProductId = item.Product.Id;
                    order.OrderLines.Add(orderLine);
                }
                SessionHelper.Count = 0;
                _orderDal.Add(order);
            }

            cart?.Clear();
            HttpContext.Session.Remove("Card");
            // The order is passed as route values, and Completed gets it back through model
            // binding from the request.
            return RedirectToAction("Completed", "Card", order);
        }

        public IActionResult Completed(Order order)
        {
            // A null OrderCode means no order was placed in this flow, for example on a direct
            // visit, so the user is sent back to the cart.
            if (order.OrderCode == null)
            {
                return RedirectToAction("Index");
            }
            return View(order);
        }
    }
}
