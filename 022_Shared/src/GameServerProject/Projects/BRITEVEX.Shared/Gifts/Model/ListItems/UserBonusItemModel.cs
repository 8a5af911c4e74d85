/*
 * List-item model for a user bonus. It copies the id, type, value, SKU and origin flag from a
 * UserBonus, keeps the raw bonus, and exposes one Is flag per bonus type for views. Process is
 * raised through FireProcess, and ResetProcess replaces all handlers with a no-op.
 */
using System;
using Evtero;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public class UserBonusItemModel
    {
        public event Action Process;

        public readonly AdditionalData AdditionalData;
        public readonly BonusTypeId BonusType;
        public bool IsCollected;

        public UserBonusItemModel(UserBonus bonus)
        {
            BonusId = bonus.BonusId;
            BonusType = bonus.BonusType;
            // The amount is computed by the bonus's GetBonusValue.
            Amount = bonus.GetBonusValue();
            SkuId = bonus.BonusSkuId;
            IsFromNewFrontend = bonus.ReceivedFromNewBonusFrontend;
            // Each item gets its own empty AdditionalData, so its fields can be filled later
            // without a null check.
            AdditionalData = new AdditionalData();
            RawData = bonus;
        }

        public double Amount;
        public SkuId SkuId;
        public string BonusSubType;
        public string BonusId;
        public bool IsFromNewFrontend;
        public UserBonus RawData;

        public bool IsPromotional => BonusType == BonusTypeId.Promotional;
        public bool IsCashback => BonusType == BonusTypeId.Cashback;
        public bool IsCashbackInitial => BonusType == BonusTypeId.CashbackInitial;
        public bool IsStampCard => BonusType == BonusTypeId.StampCards;
        public bool IsCompensation => BonusType == BonusTypeId.Compensational;
        public bool IsMysteryGift => BonusType == BonusTypeId.MysteryGift;
        public bool IsPromotionJorneyBonus => BonusType == BonusTypeId.PromotionJourneyBonus;
        /// <summary>
        /// A mystery gift with no SKU units counts as replayable.
        /// </summary>
        public bool IsMysteryReplayable => IsMysteryGift && RawData.SkuUnits.Length == 0;
        public bool IsLucyGift => BonusType == BonusTypeId.LucyBonus;
        /// <summary>
        /// Both the regular and the super dash types count as a challenges reward.
        /// </summary>
        public bool IsChallengesReward => BonusType == BonusTypeId.RegularDash || BonusType == BonusTypeId.SuperDash;
        public bool IsDashBarReward => BonusType == BonusTypeId.DashBar;
        public bool IsGeneralGift => BonusType == BonusTypeId.GeneralGift;
        public bool IsLeprechaun => BonusType == BonusTypeId.Leprechaun;

        internal void FireProcess()
        {
            Process?.Invoke();
        }

        /// <summary>
        /// Replacing the delegate drops every current subscriber.
        /// </summary>
        public void ResetProcess()
        {
            Process = () => { };
        }
    }

    public class AdditionalData
    {
        /// <summary>
        /// Text counts as dynamic only when Message is neither null nor empty.
        /// </summary>
        public bool IsDynamicText => !string.IsNullOrEmpty(Message);
        public string SenderName;
        public string ImageUrl;
        public string Message;
        public string MachineName;
    }
}
