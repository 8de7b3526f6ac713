/*
 * Order repository built on the generic base, with its unfiltered query and plain Find lookup.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;

namespace ETrade.Dal.Concrete
{
    public class OrderDal : GenericDal<Order>, IOrderDal
    {
        public OrderDal(ETradeContext context) : base(context)
        {
        }
    }
}
