/*
 * Tests FacebookSocialNetwork over AndroidFacebook on a bare activity. A login nobody completes
 * comes back as a SocialNetworkException of type Cancelled. A logged-in user's profile and their
 * granted and declined permissions come back through GetMe and HasPermission. Each test first logs
 * FacebookService out and then, while building the network, clears the stored Facebook preferences
 * and the active session, so no login from an earlier test carries over.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Facebook.Android;
using SYDENOR.Common.SocialNetwork;
using Xamarin.Facebook;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    [Collection("Android device")]
    public class FacebookSocialNetworkTests
    {
        /// <summary>
        /// An activity that only meets IActivityLifecycle: its events have empty handlers and
        /// nothing here raises them.
        /// </summary>
        private class LoginActivity : Activity, IActivityLifecycle
        {
            public event Action<Bundle> Created = b => { };
            public event Action Stopped = () => { };
            public event Action Resumed = () => { };
            public event Action Paused = () => { };
            public event Action Destroyed = () => { };
            public event Action<int, Result, Intent> Resulted = (c, r, d) => { };
            public event Action<Bundle> StateSaved = b => { };
        }

        private static FacebookSocialNetwork NewSocialNetwork()
        {
            var activity = new LoginActivity();
            // Clears what an earlier test's login left in the activity's Facebook preferences.
            using (var editor = activity.GetSharedPreferences("Facebook", FileCreationMode.Private).Edit())
                editor.Clear().Commit();
            // No session from an earlier test is taken as already logged in.
            Session.ActiveSession = null;
            return new FacebookSocialNetwork(new AndroidFacebook(activity, activity, "app-id", "renvatra", TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public async Task A_login_nobody_completes_is_reported_as_cancelled()
        {
            FacebookService.LogOut();
            var ex = await Assert.ThrowsAsync<SocialNetworkException>(() => NewSocialNetwork().AuthenticateAsync());
            Assert.Equal(SocialErrorType.Cancelled, ex.ErrorType);
        }

        [Fact]
        public async Task A_logged_in_user_is_the_game_user_with_the_permissions_granted()
        {
            FacebookService.LogOut();
            // The user declines user_friends, so the Friends permission reads false while Email
            // reads true.
            FacebookService.LogIn("1001", "Ann Smith", "ann@example.com", "female", declines: new[] { "user_friends" });
            var network = NewSocialNetwork();

            await network.AuthenticateAsync();
            var me = await network.GetMe();

            Assert.Equal("1001", me.Id);
            Assert.Equal("ann@example.com", me.Email);
            Assert.Equal(Gender.Female, me.Gender);
            Assert.True(await network.HasPermission(SocialNetworkPermission.Email));
            Assert.False(await network.HasPermission(SocialNetworkPermission.Friends));
        }
    }
}
