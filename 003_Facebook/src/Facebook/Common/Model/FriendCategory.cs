/*
 * Friend categories in which User is an alias equal to InApp.
 */
namespace Facebook.Common.Model
{
    public enum FriendCategory
    {
        InApp,
        Invitable,

        User = InApp,
    }
}
