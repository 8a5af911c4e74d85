/*
 * Mutable, network-neutral record of a user's profile and tokens. It is filled by converters such
 * as the Facebook one, or by the implicit conversion from SocialNetworkUserInfo. The copy
 * constructor builds its own LikedPages list, so two copies can change their page lists
 * independently.
 */
using System.Collections.Generic;

namespace SocialNetwork.Features
{
    public class SocialNetworkUser
    {
        public string Id;
        public string AccessToken;
        public string AuthorizationToken;
        public string FirstName;
        public string LastName;
        public string Email;
        public string AvatarUrl;
        public string City;
        public string Country;
        public int FriendsInAppCount;
        /// <summary>
        /// Starts as an empty list so readers can skip a null check; the conversions below keep
        /// that by turning a null source into an empty list.
        /// </summary>
        public List<string> LikedPages = new List<string>();
        public Gender Gender;

        public SocialNetworkUser()
        {
        }

        /// <summary>
        /// other must be non-null. other.LikedPages must also be non-null, because new
        /// List&lt;string&gt;(null) throws.
        /// </summary>
        public SocialNetworkUser(SocialNetworkUser other)
        {
            Id = other.Id;
            AccessToken = other.AccessToken;
            AuthorizationToken = other.AuthorizationToken;
            FirstName = other.FirstName;
            LastName = other.LastName;
            Email = other.Email;
            AvatarUrl = other.AvatarUrl;
            City = other.City;
            Country = other.Country;
            FriendsInAppCount = other.FriendsInAppCount;
            LikedPages = new List<string>(other.LikedPages);
            Gender = other.Gender;
        }

        /// <summary>
        /// Because the conversion is implicit, a SocialNetworkUserInfo can be passed wherever a
        /// SocialNetworkUser is expected, and null converts to null. AuthorizationToken and
        /// AvatarUrl are left at their defaults.
        /// </summary>
        public static implicit operator SocialNetworkUser(global::SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo userInfo)
        {
            if (userInfo == null)
                return null;

            // Gender is cast through int, so the source enum must use the same numbers: Other 0,
            // Female 1, Male 2. GameFriendsCount feeds FriendsInAppCount.
            return new SocialNetworkUser
            {
                Id = userInfo.Id,
                AccessToken = userInfo.AccessToken,
                FirstName = userInfo.FirstName,
                LastName = userInfo.LastName,
                Email = userInfo.Email,
                City = userInfo.City,
                Country = userInfo.Country,
                FriendsInAppCount = userInfo.GameFriendsCount,
                LikedPages = userInfo.LikedPages != null ? new List<string>(userInfo.LikedPages) : new List<string>(),
                Gender = (Gender)(int)userInfo.Gender
            };
        }
    }
}
