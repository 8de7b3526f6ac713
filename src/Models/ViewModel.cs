/*
 * The model for the product list page. HomeController.List fills Products and Categories and
 * leaves Orders null.
 */
using ETrade.Data.Entities;

namespace ETrade.UI.Models
{
    public class ViewModel
    {
        public List<Product>? Products { get; set; }
        public List<Category>? Categories { get; set; }
        public List<Order>? Orders { get; set; }
    }
}
