/*
 * Checkout form whose property names are the posted field names, so AdressTitle must keep this
 * exact spelling for the form to bind.
 */
namespace ETrade.Data.ViewModels
{
    public class ShippingDetails
    {
        public string UserName { get; set; }
        public string City { get; set; }
        public string AdressTitle { get; set; }
        public string Address { get; set; }
    }
}
