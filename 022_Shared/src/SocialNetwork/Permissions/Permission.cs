namespace SocialNetwork.Permissions
{
    /// <summary>
    /// A social network permission. Callers of several versions name the same permission differently:
    /// the other names are the same value (the friends list, and publishing to the user's feed).
    /// </summary>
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
