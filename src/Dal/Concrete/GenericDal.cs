/*
 * Entity Framework repository over one ETradeContext supplied by the caller. Listings go through
 * Query, which subclasses may override to eager-load relations, while Get uses Find and so skips
 * that override. Every write calls SaveChanges at once, so each call is its own unit of work.
 */
using System.Linq.Expressions;
using ETrade.Dal.Abstract;
using ETrade.Data.Context;

namespace ETrade.Dal.Concrete
{
    public class GenericDal<T> : IGenericDal<T> where T : class
    {
        protected readonly ETradeContext _context;

        public GenericDal(ETradeContext context)
        {
            _context = context;
        }

        protected virtual IQueryable<T> Query => _context.Set<T>();

        public T? Get(int id)
        {
            // Find returns an entity the context already tracks without querying, otherwise looks
            // the key up, and gives null when nothing matches.
            return _context.Set<T>().Find(id);
        }

        public List<T> GetAll(Expression<Func<T, bool>>? filter = null)
        {
            // A null filter becomes an always-true predicate, so GetAll() returns every row.
            return Query.Where(filter ?? (x => true)).ToList();
        }

        public void Add(T entity)
        {
            _context.Add(entity);
            _context.SaveChanges();
        }

        public void Update(T entity)
        {
            _context.Update(entity);
            _context.SaveChanges();
        }

        public void Delete(int id)
        {
            _context.Remove(Get(id)!);
            _context.SaveChanges();
        }
    }
}
