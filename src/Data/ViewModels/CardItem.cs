/*
 * One cart line: a product and how many of it were added.
 */
using ETrade.Data.Entities;

namespace ETrade.Data.ViewModels
{
    public class CardItem
    {
        public Product Product { get; set; }
        public int Quantity { get; set; }
    }
}
