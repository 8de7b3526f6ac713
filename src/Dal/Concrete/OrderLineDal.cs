/*
 * Order line repository whose listing query eager-loads each line's Product, so GetAll results
 * carry it, while Get still uses Find without that include.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace ETrade.Dal.Concrete
{
    public class OrderLineDal : GenericDal<OrderLine>, IOrderLineDal
    {
        public OrderLineDal(ETradeContext context) : base(context)
        {
        }

        // The line views show each line's product.
        protected override IQueryable<OrderLine> Query => _context.OrderLines.Include(x => x.Product);
    }
}
