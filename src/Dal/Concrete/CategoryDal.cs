/*
 * Category repository that passes the shared context to the generic base and overrides nothing.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;

namespace ETrade.Dal.Concrete
{
    public class CategoryDal : GenericDal<Category>, ICategoryDal
    {
        public CategoryDal(ETradeContext context) : base(context)
        {
        }
    }
}
