/*
 * Category data access contract that adds nothing to the generic repository operations.
 */
using ETrade.Data.Entities;

namespace ETrade.Dal.Abstract
{
    public interface ICategoryDal : IGenericDal<Category>
    {
    }
}
