/*
 * Order states; Waiting is the zero value, so a newly built Order starts in it.
 */
namespace ETrade.Data.Entities
{
    public enum EnumOrderState
    {
        Waiting,
        Approved
    }
}
