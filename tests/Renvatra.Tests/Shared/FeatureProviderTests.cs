/*
 * Checks FeatureProvider, which turns a segmentation profile's string ids into enabled features,
 * and the Autofac extension that chooses an implementation by feature flag when a type is
 * resolved. Features can be queried by string id or by enum value. A feature disabled by
 * DisableFeature stays off even after a later profile lists it again.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using SM.Segmentation.API;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class FeatureProviderTests
    {
        public interface ILobbyBackground { }
        public class NewBackground : ILobbyBackground { }
        public class OldBackground : ILobbyBackground { }

        [Fact]
        public void RegistrationFollowsTheUsersSegments()
        {
            var features = new FeatureProvider();
            features.Update(new SegmentationProfile(new[] { "EnableLobbyNewBackgroundFeature", "Inbox" }));
            var builder = new ContainerBuilder();
            builder.RegisterInstance(features).As<IFeatureProvider>();
            // With EnableLobbyNewBackgroundFeature in the profile, resolving ILobbyBackground
            // gives NewBackground rather than OldBackground.
            builder.RegisterBasedOnFeature<ILobbyBackground, NewBackground, OldBackground>(GameFeature.EnableLobbyNewBackgroundFeature);
            var container = builder.Build();

            Assert.IsType<NewBackground>(container.Resolve<ILobbyBackground>());
            // Inbox is looked up by its string id and Clans by enum value; Clans is not in the
            // profile, so it reads as off.
            Assert.True(features.IsFeatureIdEnabled(GameFeatureString.Inbox));
            Assert.False(features.IsSegmentIdEnabled(GameFeature.Clans));
        }

        [Fact]
        public void DisabledFeatureStaysOffAndReportsTheChange()
        {
            var features = new FeatureProvider();
            features.Update(new SegmentationProfile(new[] { "HiddenObject" }));
            var changes = 0;
            features.ActiveFeatureSetChanged += () => changes++;

            features.DisableFeature(GameFeature.HiddenObject);
            features.Update(new SegmentationProfile(new[] { "HiddenObject" }));

            Assert.False(features.IsSegmentIdEnabled(GameFeature.HiddenObject));
            // Only one change is counted across the disable and the repeated update, so one of
            // those two steps raises no event.
            Assert.Equal(1, changes);
        }
    }
}
