/*
 * Keeps SocialNetworkSettings over a file-per-key store in a fresh temp directory. An update
 * carrying the same social id keeps the associated game user and refreshes the name, while an
 * update with another id clears that association and stores the new id.
 */
using System;
using System.IO;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Env;
using SYDENOR.Common.SocialNetwork;
using Xunit;

namespace Renvatra.Tests.Login
{
    public class SocialNetworkSettingsUpdateTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-snsettings-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// The constructor's delegate answers null; the last name is always "Doe", so FullName
        /// reads "First Doe".
        /// </summary>
        private static SocialNetworkUserInfo User(string id, string first) =>
            new SocialNetworkUserInfo((uid, w, h) => null) { Id = id, FirstName = first, LastName = "Doe" };

        [Fact]
        public void AnotherSocialUserDropsTheAssociatedGameUserAndTheSameOneKeepsIt()
        {
            var directory = new SyncPclStorage.NET.SyncStorage().OpenDirectory(_root);
            var settings = new SocialNetworkSettings(new ApplicationSettingsProvider(new FilePerKeyValueStorage(directory)));

            settings.Update(User("fb-1", "Ann"));
            settings.AssociatedUserId.Value = "42";
            // Same id "fb-1" with a new first name: "42" stays and FullName becomes "Anna Doe".
            settings.Update(User("fb-1", "Anna"));
            Assert.Equal("42", settings.AssociatedUserId.Value);
            Assert.Equal("Anna Doe", settings.FullName);

            // A different id drops the association.
            settings.Update(User("fb-2", "Bob"));
            Assert.False(settings.HasAssociatedUserId);
            Assert.Equal("fb-2", settings.Id.Value);
        }
    }
}
