/*
 * Repository contract shared by every entity: lookup by integer key, filtered listing, and add,
 * update and delete that take effect at once.
 */
using System.Linq.Expressions;

namespace ETrade.Dal.Abstract
{
    public interface IGenericDal<T> where T : class
    {
        T? Get(int id);
        List<T> GetAll(Expression<Func<T, bool>>? filter = null);
        void Add(T entity);
        void Update(T entity);
        void Delete(int id);
    }
}
