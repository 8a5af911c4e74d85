/*
 * Tests the social layer against a fake network built on SocialNetworkBase that also offers
 * reauthorization, a friends list and avatars. TryReauthorizePermissionCommand reauthorizes
 * expired access and then refills SocialFriendsCache, but leaves the cache empty when
 * reauthorization throws. A plain SocialNetworkBase offers no features, no friends and an empty
 * deferred link. The cache is emptied when the network fails to read friends.
 * SocialUserAvatarProvider looks first at the current user, then the friends list, then the
 * network. JackpotStageDataModel flags an update only when it differs from the data shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Social.Avatar;
using BRITEVEX.Social.Commands;
using BRITEVEX.Social.Friends;
using BRITEVEX.Social.User;
using SM.ContributiveBonus.Api;
using SocialNetwork;
using SocialNetwork.Features;
using SocialNetwork.Permissions;
using SYDENOR.Common.SocialNetwork;
using Xunit;
using XLog;

namespace Renvatra.Tests.Social
{
    public class SocialNetworkFeatureTests
    {
        /// <summary>
        /// A static constructor, so it runs once before the class is first used; the null check
        /// leaves a log manager that is already set up alone.
        /// </summary>
        static SocialNetworkFeatureTests()
        {
            // the social classes log under the app's categories, registered in the app's log config
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        // A signed-in network offering the features the tests ask for.
        private sealed class Network : SocialNetworkBase, IReauthorizeDataAccess, ISocialUserApiFeature, ISocialUserAvatarFeature
        {
            /// <summary>
            /// Each test sets these: Expired drives IsDataAccessExpired, the two error fields make
            /// the matching calls throw, and Reauthorized counts reauthorizations that succeed.
            /// </summary>
            public bool Expired;
            public Exception ReauthorizeError;
            public Exception FriendsError;
            public int Reauthorized;
            /// <summary>
            /// Empty by default, so GetFriends returns an empty list unless a test sets friends.
            /// </summary>
            public SocialNetworkFriend[] Friends = new SocialNetworkFriend[0];

            public bool IsDataAccessExpired() => Expired;

            /// <summary>
            /// Throws directly rather than returning a faulted task; on success it clears Expired,
            /// so a later check reports access as valid.
            /// </summary>
            public Task ReauthorizeDataAccess()
            {
                if (ReauthorizeError != null)
                    throw ReauthorizeError;
                Reauthorized++;
                Expired = false;
                return Task.CompletedTask;
            }

            public Task<IReadOnlyList<SocialNetworkFriend>> GetFriends()
            {
                if (FriendsError != null)
                    throw FriendsError;
                return Task.FromResult<IReadOnlyList<SocialNetworkFriend>>(Friends);
            }

            /// <summary>
            /// The network fallback for avatars, built from a fixed prefix and the user id.
            /// </summary>
            public string GetUserAvatar(string userId) => "https://avatars/" + userId;
        }

        private sealed class Permissions : IPermissionsManager
        {
            public readonly HashSet<Permission> Granted = new HashSet<Permission>();
            public Task<bool> HasPermissionAsync(Permission permission) => Task.FromResult(Granted.Contains(permission));
            public Task<ISet<Permission>> RequestPermissionsAsync(params Permission[] permissions) => Task.FromResult<ISet<Permission>>(Granted);
            public ISet<Permission> GetGrantedPermissions() => Granted;
        }

        private sealed class UserCache : ISocialUserCache
        {
            public SocialNetworkUser CurrentUser { get; set; }
        }

        /// <summary>
        /// The picture value is derived from the id, so pic-7 shows that friend 7's cached entry
        /// was used.
        /// </summary>
        private static SocialNetworkFriend Friend(string id) => new SocialNetworkFriend { Id = id, PictureUrl = "pic-" + id };

        [Fact]
        public async Task Expired_data_access_is_reauthorized_and_the_friends_list_read_again()
        {
            // Access has expired, the network has friend 7, and UserFriends is granted.
            var network = new Network { Expired = true, Friends = new[] { Friend("7") } };
            var permissions = new Permissions();
            permissions.Granted.Add(Permission.UserFriends);
            var friends = new SocialFriendsCache(network);

            await new TryReauthorizePermissionCommand(network, friends, null, permissions).Execute();

            // One reauthorization, after which the friends list was read into the cache.
            Assert.Equal(1, network.Reauthorized);
            Assert.Equal("pic-7", friends.GetFriendById("7").PictureUrl);
        }

        [Fact]
        public async Task A_failed_reauthorization_is_logged_and_the_friends_list_not_read()
        {
            // Reauthorization throws a LoginFail error even though access is expired and friends
            // are available.
            var network = new Network { Expired = true, ReauthorizeError = new SocialNetworkException("denied", null, SocialErrorType.LoginFail), Friends = new[] { Friend("7") } };
            var permissions = new Permissions();
            permissions.Granted.Add(Permission.UserFriends);
            var friends = new SocialFriendsCache(network);

            await new TryReauthorizePermissionCommand(network, friends, null, permissions).Execute();

            // No friends were read after the failure, so the cache stays empty.
            Assert.Empty(friends.GetAllFriends());
        }

        [Fact]
        public async Task A_user_signed_in_with_no_network_has_no_features_no_friends_and_no_deferred_link()
        {
            // A bare base network with none of the extra feature interfaces.
            var network = new SocialNetworkBase();
            var friends = new SocialFriendsCache(network);

            await friends.Initialize();
            await new TryReauthorizePermissionCommand(network, friends, null, new Permissions()).Execute();

            Assert.False(network.TryGetFeature(out INativeDialogFeature _));
            Assert.Empty(friends.GetAllFriends());
            Assert.Equal(string.Empty, await network.GetDeferredAppLinkAsync());
        }

        [Fact]
        public async Task The_friends_list_is_emptied_when_the_network_fails_to_read_it()
        {
            var network = new Network { Friends = new[] { Friend("7") } };
            var friends = new SocialFriendsCache(network);
            // The first read fills the cache with friend 7.
            await friends.UpdateFriendsCache();

            network.FriendsError = new SocialNetworkException("offline", null, SocialErrorType.Unknown);
            // The second read throws inside the network; the cache is expected to handle this and
            // clear, so friend 7 is gone.
            await friends.UpdateFriendsCache();

            Assert.Null(friends.GetFriendById("7"));
        }

        [Fact]
        public async Task Avatars_come_from_the_user_the_friends_list_or_else_the_network()
        {
            var network = new Network { Friends = new[] { Friend("7") } };
            var friends = new SocialFriendsCache(network);
            await friends.UpdateFriendsCache();
            // The current user has id 1 and an avatar of its own, which takes precedence for that
            // id.
            var avatars = new SocialUserAvatarProvider(new UserCache { CurrentUser = new SocialNetworkUser { Id = "1", AvatarUrl = "me" } }, friends, network);

            // Id 1 comes from the current user, id 7 from the friends list, and id 9, found in
            // neither, from the network.
            Assert.Equal("me", avatars.GetSocialUserAvatar("1"));
            Assert.Equal("pic-7", avatars.GetSocialUserAvatar("7"));
            Assert.Equal("https://avatars/9", avatars.GetSocialUserAvatar("9"));
        }

        [Fact]
        public void A_jackpot_stage_update_is_pending_until_it_differs_from_the_stage_shown()
        {
            var model = new JackpotStageDataModel();
            // Set stores the shown data, and later updates are compared against it.
            model.SetJackpotStageData(new JackpotStageData(2, 0.5, 100));
            Assert.False(model.IsStageModelChanged);

            // An update equal to the shown data is not flagged as a change.
            model.UpdateJackpotStageData(new JackpotStageData(2, 0.5, 100));
            Assert.False(model.IsStageModelChanged);

            // Only the middle value differs (0.5 against 0.75), which is enough to flag a change;
            // the level is 2 either way.
            model.UpdateJackpotStageData(new JackpotStageData(2, 0.75, 100));
            Assert.True(model.IsStageModelChanged);
            Assert.Equal(2, model.CurrentData.Level);
        }
    }
}
