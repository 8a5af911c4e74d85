/*
 * Declares the loyalty service: status change and update events, a maintenance flag, asynchronous
 * initialization, and updates with or without a feature provider. It also exposes benefit values
 * by benefit, optionally for a given status, tier names by id with -1 when omitted, and the
 * current status, points and tier.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Trs.API.Model.Dto;
using BRITEVEX.Trs.API.Model.Loyalty;
using SYDENOR.Common.Types;

namespace BRITEVEX.Trs.API.Contracts.Service
{
    public interface ILoyaltyService
	{
        event Action<LoyaltyStatus, LoyaltyStatus> StatusChanged;
        event Action Updated;
		bool IsMaintenance { get; }

		Task Initialize([Injectable] SM.Segmentation.API.IFeatureProvider featuresProvider);
	    Task Update(bool shouldGainPoints);
	    Task Update(bool shouldGainPoints, SM.Segmentation.API.IFeatureProvider features);

		double GetBenefitRealValue(LoyaltyBenefit benefit);
	    double GetBenefitRealValue(LoyaltyStatus status, LoyaltyBenefit benefit);
        string GetTierName(int tierId = -1);

		LoyaltyStatus SocialStatus { get; }

		double StatusPoints { get; }
		TierInfo Tier { get; }
    }
}
