/*
 * Display model for order lists. AutoMapper fills it from Order by matching property names, and it
 * leaves out the address, the approver and the lines.
 */
using ETrade.Data.Entities;

namespace ETrade.Data.ViewModels
{
    public class OrderView
    {
        public int Id { get; set; }
        public string? OrderCode { get; set; }
        public string? UserName { get; set; }
        public string? City { get; set; }
        public string? AddressTitle { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal Total { get; set; }
        public EnumOrderState OrderState { get; set; }
    }
}
