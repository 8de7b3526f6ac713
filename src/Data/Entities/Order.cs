/*
 * Placed order: shipping fields, total, approval state and the lines it owns. The tests expect
 * Total to be the sum of line prices, for example 2 × 45 + 350 = 440.
 */
namespace ETrade.Data.Entities
{
    public class Order
    {
        public int Id { get; set; }
        public string OrderCode { get; set; }
        public decimal Total { get; set; }
        public string UserName { get; set; }
        public string City { get; set; }
        public string AddressTitle { get; set; }
        public string Address { get; set; }
        public DateTime OrderDate { get; set; }
        public EnumOrderState OrderState { get; set; }
        /// <summary>
        /// The tests expect the approving user's name here, admin, once the state becomes Approved.
        /// </summary>
        public string WhoApproved { get; set; }
        public int CustomerId { get; set; }
        public List<OrderLine> OrderLines { get; set; }
    }
}
