/*
 * Role id and name pair for role views.
 */
namespace ETrade.Data.ViewModels
{
    public class RoleViewModel
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }
}
