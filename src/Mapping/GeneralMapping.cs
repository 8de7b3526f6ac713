/*
 * An AutoMapper profile that registers maps between entities or Identity types and their view
 * models. ReverseMap also adds the opposite direction of each map.
 */
using AutoMapper;
using ETrade.Data.Entities;
using ETrade.Data.Identity;
using ETrade.Data.ViewModels;

namespace ETrade.UI.Mapping
{
    public class GeneralMapping:Profile
    {
        public GeneralMapping()
        {
            CreateMap<Order, OrderView>().ReverseMap();
            CreateMap<Category,CategoryView>().ReverseMap();
            CreateMap<AppUser, UserModel>().ReverseMap();
            CreateMap<AppRole, RoleViewModel>().ReverseMap();
        }
    }
}
