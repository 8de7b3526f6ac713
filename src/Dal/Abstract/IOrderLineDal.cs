/*
 * Order line data access contract with only the generic repository operations.
 */
using ETrade.Data.Entities;

namespace ETrade.Dal.Abstract
{
    public interface IOrderLineDal : IGenericDal<OrderLine>
    {
    }
}
