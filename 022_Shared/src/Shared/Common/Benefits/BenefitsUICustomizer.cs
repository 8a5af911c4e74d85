/*
 * Decides which benefits to show and passes them to a container as one array. ThreeHrPower is
 * always first. CollectAll is added when the game session has the CollectAllFunctionality feature.
 * TRSocialStatusSoints is added only when the TRS service is enabled and neither the TRS service
 * nor the loyalty service is in maintenance. The result therefore has one to three entries in that
 * fixed order.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.Benefits
{
    public class BenefitsUICustomizer
    {
        private readonly GameSession _gameSession;
        private readonly TrsService _trsService;
        private readonly LoyaltyService _loyaltyService;

        public BenefitsUICustomizer(GameSession gameSession, TrsService trsService, LoyaltyService loyaltyService)
        {
            _gameSession = gameSession;
            _trsService = trsService;
            _loyaltyService = loyaltyService;
        }

        public void ApplyBenefits(IBenefitContainer container)
        {
            container.ApplyBenefits(GetBenefits());
        }

        private BenefitType[] GetBenefits()
        {
            var benefits = new List<BenefitType> { BenefitType.ThreeHrPower };

            if (_gameSession.IsFeatureEnabled(GameFeature.CollectAllFunctionality))
                benefits.Add(BenefitType.CollectAll);

            // For example, with TRS enabled but the loyalty service in maintenance, the TRS
            // benefit is left out.
            if (_trsService.Enabled && !_trsService.IsMaintenance && !_loyaltyService.IsMaintenance)
                benefits.Add(BenefitType.TRSocialStatusSoints);

            return benefits.ToArray();
        }
    }
}
