using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;

namespace ETrade.Dal.Concrete
{
    public class OrderLineDal : GenericDal<OrderLine>, IOrderLineDal
    {
        public OrderLineDal(ETradeContext context) : base(context)
        {
        }
    }
}
