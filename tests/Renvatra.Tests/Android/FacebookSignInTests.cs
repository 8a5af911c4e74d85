/*
 * Signs a user into Facebook through AndroidFacebook and checks that the saved token opens the
 * next session. NewFacebook builds each client on a fresh LoginActivity whose lifecycle events all
 * have do-nothing handlers. Before that it wipes the "Facebook" shared preferences and the active
 * session, so nothing from an earlier test is reused. The test sets up the logged-in user with
 * FacebookService, including one declined permission. It then authenticates, reads the profile and
 * is refused the friends list, and finally authenticates again from the stored state alone.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Facebook.Android;
using Facebook.Common.Exceptions;
using Xamarin.Facebook;
using Xunit;

namespace Renvatra.Tests.Android
{
    [Collection("Android device")]
    public class FacebookSignInTests
    {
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

        private static AndroidFacebook NewFacebook()
        {
            var activity = new LoginActivity();
            // The edit is committed inside the using, so the cleared preferences are written
            // before the client is built.
            using (var editor = activity.GetSharedPreferences("Facebook", FileCreationMode.Private).Edit())
                editor.Clear().Commit();
            Session.ActiveSession = null;
            return new AndroidFacebook(activity, activity, "app-id", "renvatra", TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task LoggedInUserSignsInAndTheSavedTokenOpensTheNextSession()
        {
            FacebookService.LogOut();
            FacebookService.LogIn("1001", "Ann Smith", "ann@example.com", "female", declines: new[] { "user_friends" });
            var facebook = NewFacebook();

            await facebook.Authenticate(new[] { "public_profile", "email" });
            var me = await facebook.GetMe();

            Assert.Equal("1001", me.Id);
            Assert.Equal("ann@example.com", me.Email);
            Assert.DoesNotContain("user_friends", me.Permissions);
            await Assert.ThrowsAsync<FacebookNoPermissionException>(() => facebook.GetFriends(global::Facebook.Common.Model.FriendCategory.User));

            // Dropping the open session leaves only what the first Authenticate stored. An opened
            // session after the second call therefore shows that the saved token was used.
            Session.ActiveSession = null;
            await facebook.Authenticate(new[] { "public_profile" });
            Assert.True(Session.ActiveSession.IsOpened);
        }
    }
}
