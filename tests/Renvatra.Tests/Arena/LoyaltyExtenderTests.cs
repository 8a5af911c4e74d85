/*
 * Runs UpdateLoyaltyExtender as a TaskResultNodeManager node over an Autofac container holding
 * hand-written fakes of the loyalty service and the feature provider, then checks what the
 * extender passed to the service and what it left in the manager. Each test builds its own
 * container and manager through RunUpdate, so no state crosses tests. The Loyalty fake records the
 * arguments of the last Update, and its Fail flag makes Update throw before recording anything.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Dto;
using BRITEVEX.Trs.API.Model.Loyalty;
using SM.Segmentation.API;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class LoyaltyExtenderTests
    {
        /// <summary>
        /// Reports every feature, feature id and segment as enabled and never raises its events;
        /// the tests only check that this same instance reaches the loyalty service.
        /// </summary>
        internal sealed class Features : IFeatureProvider
        {
            public event Action FeatureUpdated = () => { };
            public event Action ActiveFeatureSetChanged = () => { };
            public bool IsFeaturesUpdated => true;
            public bool IsSegmentIdEnabled(GameFeature feature) => true;
            public bool IsFeatureEnabled(GameFeature feature) => true;
            public bool IsFeatureIdEnabled(GameFeatureString featureId) => true;
            public void DisableFeature(GameFeature feature) { }
        }

        private sealed class Loyalty : ILoyaltyService
        {
            /// <summary>
            /// Nullable so that an Update which never ran stays null and makes Assert.False fail,
            /// which tells "updated without points" apart from "not updated".
            /// </summary>
            public bool? GainedPoints;
            public IFeatureProvider UpdatedWith;
            public bool Fail;
            public event Action<LoyaltyStatus, LoyaltyStatus> StatusChanged = (a, b) => { };
            public event Action Updated = () => { };
            public bool IsMaintenance => false;
            public Task Initialize(IFeatureProvider featuresProvider) => Task.CompletedTask;
            /// <summary>
            /// This overload forwards a null provider, so UpdatedWith would stay null if the
            /// extender called it; the first test expects the two-argument call with the registered
            /// provider.
            /// </summary>
            public Task Update(bool shouldGainPoints) => Update(shouldGainPoints, null);
            public Task Update(bool shouldGainPoints, IFeatureProvider features)
            {
                // Throws synchronously before any field is set, so a failing run leaves
                // GainedPoints and UpdatedWith null.
                if (Fail) throw new InvalidOperationException("loyalty server down");
                GainedPoints = shouldGainPoints;
                UpdatedWith = features;
                return Task.CompletedTask;
            }
            public double GetBenefitRealValue(LoyaltyBenefit benefit) => 0;
            public double GetBenefitRealValue(LoyaltyStatus status, LoyaltyBenefit benefit) => 0;
            public string GetTierName(int tierId = -1) => "";
            public LoyaltyStatus SocialStatus => default;
            public double StatusPoints => 0;
            public TierInfo Tier => null;
        }

        /// <summary>
        /// Registers both fakes under their interfaces and the extender as itself, so the container
        /// can build the extender with them; Add followed by Process runs the single node, and the
        /// manager is returned so the tests can read its results and exception.
        /// </summary>
        private static async Task<TaskResultNodeManager> RunUpdate(Loyalty loyalty, IFeatureProvider features)
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(loyalty).As<ILoyaltyService>();
            builder.RegisterInstance(features).As<IFeatureProvider>();
            builder.RegisterType<UpdateLoyaltyExtender>();
            var container = builder.Build();
            var manager = new TaskResultNodeManager(container, null);
            await manager.Add<UpdateLoyaltyExtender>().Process();
            return manager;
        }

        [Fact]
        public async Task UpdateLoyalty_RefreshesWithoutGainingPointsAndHandsOnTheService()
        {
            var loyalty = new Loyalty();
            var features = new Features();

            var manager = await RunUpdate(loyalty, features);

            // False rather than null: the extender refreshed loyalty, asking for no points to be
            // gained.
            Assert.False(loyalty.GainedPoints);
            Assert.Same(features, loyalty.UpdatedWith);
            // The updated service is published as the manager's result under the string key
            // "ILoyaltyService".
            Assert.Same(loyalty, manager.GetResult("ILoyaltyService"));
        }

        [Fact]
        public async Task UpdateLoyalty_WhenTheUpdateFails_TheLoadSeesTheErrorAndGetsNoService()
        {
            var manager = await RunUpdate(new Loyalty { Fail = true }, new Features());

            // The awaited Process in RunUpdate did not throw; the failure is expected on
            // manager.Exception instead, and no service is published.
            Assert.IsType<InvalidOperationException>(manager.Exception);
            Assert.False(manager.DependencyResolved("ILoyaltyService"));
        }
    }
}
