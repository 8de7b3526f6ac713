/*
 * Product category row with an integer key, a name and a description.
 */
namespace ETrade.Data.Entities
{
    public class Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
