/*
 * Category form and list model with the same fields as Category, so the two map by name.
 */
namespace ETrade.Data.ViewModels
{
    public class CategoryView
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
