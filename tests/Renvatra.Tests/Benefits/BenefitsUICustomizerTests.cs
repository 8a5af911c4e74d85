/*
 * Builds the benefit list BenefitsUICustomizer hands to a benefit container, for a standalone
 * session with chosen features and a chosen TRS flag, and checks the list and its order.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using Xunit;

namespace Renvatra.Tests.Benefits
{
    // The benefits a purchase view is told of: the 3-hour power always, Collect All and status points by session.
    public class BenefitsUICustomizerTests
    {
        private class Container : IBenefitContainer
        {
            /// <summary>
            /// Keeps the last array applied, so the test reads both the benefits and their order.
            /// </summary>
            public BenefitType[] Applied;
            public void ApplyBenefits(BenefitType[] benefits) { Applied = benefits; }
        }

        /// <summary>
        /// Gives the session exactly the features passed in, sets its TRS flag, and builds the
        /// loyalty and TRS services with null dependencies before the customizer applies its
        /// benefits.
        /// </summary>
        private static BenefitType[] Apply(bool trsEnabled, params GameFeature[] features)
        {
            var session = new GameSession(ServerSession.CreateStandalone("7", "token", default(ClientType)), LoginMode.Standalone, false);
            var dtos = new List<FeatureDto>();
            // Each feature travels as a FeatureDto carrying the enum's integer value.
            foreach (var feature in features) dtos.Add(new FeatureDto { featureId = (int)feature });
            session.UpdateState(new GetUserInfoResponse(), new GameFeatures(dtos), null, null, new UserMessage[0], null);
            session.IsTrsEnabled = trsEnabled;
            var loyalty = new LoyaltyService(null, null, null, null);
            var trs = new TrsService(null, null, null, null, session, loyalty, null, null);

            var container = new Container();
            new BenefitsUICustomizer(session, trs, loyalty).ApplyBenefits(container);
            return container.Applied;
        }

        [Fact]
        public void AllThreeBenefitsWhenCollectAllAndTrsRun()
        {
            // With Collect All enabled and TRS on, the three benefits come in this order:
            // three-hour power, Collect All, then status points.
            Assert.Equal(new[] { BenefitType.ThreeHrPower, BenefitType.CollectAll, BenefitType.TRSocialStatusSoints },
                Apply(true, GameFeature.CollectAllFunctionality));
        }
    }
}
