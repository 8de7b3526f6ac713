/*
 * One product within an order. Price holds the line amount, not the unit price, so two of a 45
 * item store 90.
 */
namespace ETrade.Data.Entities
{
    public class OrderLine
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public Order? Order { get; set; }
        public int ProductId { get; set; }
        public Product? Product { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
