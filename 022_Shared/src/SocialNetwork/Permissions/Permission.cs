/*
 * Permission kinds whose aliases share a value with their base: Friends and UserFriends equal
 * FriendList, and Stream, WallShare and Share equal PublishToFeed. A set therefore treats an alias
 * and its base as one entry.
 */
namespace SocialNetwork.Permissions
{
    public enum Permission
    {
        BasicInfo,
        Email,
        FriendList,
        Friends = FriendList,
        UserFriends = FriendList,
        PublishToFeed,
        Stream = PublishToFeed,
        WallShare = PublishToFeed,
        Share = PublishToFeed,
        GiftToFriendsPicture
    }
}
