/*
 * Maps a Facebook user model onto the network-neutral SocialNetworkUser. Profile fields are copied
 * one to one, and the gender is translated through the private static overload. A null user yields
 * null.
 */
using System.Collections.Generic;
using Facebook.Common.Model;
using SocialNetwork.Features;

namespace SocialNetwork.Facebook.Utils
{
    public class FacebookUserConverter
    {
        public SocialNetworkUser Convert(FacebookUser user)
        {
            if (user == null)
                return null;

            // LikedPages is copied into a new list, and a null source becomes an empty list, so
            // the result never shares the Facebook list. The Gender line resolves to the static
            // overload below because its argument is the Facebook gender enum.
            return new SocialNetworkUser
            {
                Id = user.Id,
                AccessToken = user.AccessToken,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email,
                AvatarUrl = user.UserPicUrl,
                City = user.City,
                Country = user.Country,
                FriendsInAppCount = user.FriendsCount,
                LikedPages = user.LikedPages != null ? new List<string>(user.LikedPages) : new List<string>(),
                Gender = Convert(user.Gender)
            };
        }

        private static SocialNetwork.Features.Gender Convert(global::Facebook.Common.Model.Gender gender)
        {
            switch (gender)
            {
                case global::Facebook.Common.Model.Gender.Male:
                    return SocialNetwork.Features.Gender.Male;
                case global::Facebook.Common.Model.Gender.Female:
                    return SocialNetwork.Features.Gender.Female;
                // Every value other than Male and Female maps to Other.
                default:
                    return SocialNetwork.Features.Gender.Other;
            }
        }
    }
}
