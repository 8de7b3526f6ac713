/*
 * Sellable item; the home page lists only items with both IsHome and IsApproved set, and
 * IsApproved starts as false.
 */
namespace ETrade.Data.Entities
{
    public class Product
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string? Description { get; set; }
        public decimal Price { get; set; }
        public bool IsHome { get; set; }
        public bool IsApproved { get; set; }
        public int CategoryId { get; set; }
    }
}
