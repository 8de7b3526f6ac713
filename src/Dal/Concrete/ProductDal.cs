/*
 * Product repository that relies entirely on the generic base for queries and saves.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;

namespace ETrade.Dal.Concrete
{
    public class ProductDal : GenericDal<Product>, IProductDal
    {
        public ProductDal(ETradeContext context) : base(context)
        {
        }
    }
}
