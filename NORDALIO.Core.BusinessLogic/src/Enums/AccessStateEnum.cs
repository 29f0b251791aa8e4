/*
 * The access levels a login reports; Unknown, listed first, is the enum's default value.
 */
namespace NORDALIO.Core.BusinessLogic.Models.Enums
{
    public enum AccessStateEnum
    {
        Unknown,
        Trial,
        Subscribed,
        Expired
    }
}
