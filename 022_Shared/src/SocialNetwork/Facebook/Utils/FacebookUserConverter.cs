using System.Collections.Generic;
using Facebook.Common.Model;
using SocialNetwork.Features;

namespace SocialNetwork.Facebook.Utils
{
    /// <summary>
    /// Turns the user the Facebook SDK reports into the game's social network user: ids, token, names, picture,
    /// place, friends with the app, liked pages and gender.
    /// </summary>
    public class FacebookUserConverter
    {
        public SocialNetworkUser Convert(FacebookUser user)
        {
            if (user == null)
                return null;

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
                default:
                    return SocialNetwork.Features.Gender.Other;
            }
        }
    }
}
