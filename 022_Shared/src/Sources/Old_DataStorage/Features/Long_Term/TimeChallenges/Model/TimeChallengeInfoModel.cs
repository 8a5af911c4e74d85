/*
 * Extends ChallengeRulesModel with a time challenge's id, feature, bundle and reward ids, status
 * and expiration. HasNoData compares by reference, so only the Empty sentinel reports no data; an
 * equal-valued copy does not. UpdateProgress merges another model into this one only when both
 * share the same UniqueId.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.ChallengeRules.API;

namespace BRITEVEX.TimeChallenges.API.Model
{
    public class TimeChallengeInfoModel : ChallengeRulesModel
    {
        /// <summary>
        /// Empty's Expiration is the local DateTime.Now taken once, when the type initialises.
        /// </summary>
        public static readonly TimeChallengeInfoModel Empty = new TimeChallengeInfoModel(0, 0,
            0, string.Empty, new string[0], string.Empty, string.Empty, string.Empty, string.Empty, TimeChallengeStatus.NotFound, DateTime.Now);

        public readonly string Feature;
        public readonly string Id;
        public readonly string BundleId;
        public readonly DateTime Expiration;

        public TimeChallengeInfoModel(double progressValue, int eventsCount, double target, string uniqueId, string[] assetKeys, string id, string feature, string bundleId, string rewardId, TimeChallengeStatus status, DateTime expiration, Dictionary<string, double> conditions = null)
            : base(uniqueId, progressValue, eventsCount, target, assetKeys, conditions)
        {
            Id = id;
            Feature = feature;
            BundleId = bundleId;
            RewardId = rewardId;
            Expiration = expiration;
            Status = status;
        }

        public override bool HasNoData => ReferenceEquals(this, Empty);

        public string RewardId { get; private set; }
        public TimeChallengeStatus Status { get; private set; }

        public void UpdateProgress(TimeChallengeInfoModel progress)
        {
            // A model with a different UniqueId is ignored silently. The readonly Id, Feature,
            // BundleId and Expiration always stay unchanged.
            if (progress.UniqueId == UniqueId)
            {
                Status = progress.Status;
                RewardId = progress.RewardId;
                base.UpdateProgress(progress);
            }
        }
    }
}
