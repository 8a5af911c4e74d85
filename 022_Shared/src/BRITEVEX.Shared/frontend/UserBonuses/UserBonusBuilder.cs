/*
 * Maps frontend bonus DTOs to UserBonus objects. The stage string becomes a BonusStage, and the
 * remaining time to live becomes an absolute UTC expiry taken from the injected clock. Every bonus
 * is marked as received from the new bonus frontend. Its additionalData, typed or raw, becomes the
 * info that UserBonus.GetBonusInfo reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SYDENOR.Common.Time;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.Cashback;
using BRITEVEX.Bonuses.API.Models.DynamicTextInGifts;
using BRITEVEX.Bonuses.API.Models.GeneralBonus;
using BRITEVEX.Bonuses.API.Models.JourneyBonus;
using BRITEVEX.Bonuses.API.Models.LevelRush;
using BRITEVEX.Bonuses.API.Models.LevelRushRally;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Pachinko;
using BRITEVEX.Bonuses.API.Models.PowerUp;
using BRITEVEX.Bonuses.API.Models.RewardedVideos;
using BRITEVEX.Bonuses.API.Models.SlotoCardsBingo;
using BRITEVEX.Bonuses.API.Models.SlotoHeroes;
using BRITEVEX.Bonuses.API.Models.SocialBonus;
using BRITEVEX.Bonuses.API.Models.Go4It;
using BRITEVEX.Bonuses.API.Models.SilverLionTapGameV2;
using BRITEVEX.Bonuses.API.Models.XHunt;
using BRITEVEX.Bonuses.API.Models.SilverLion;
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public class UserBonusBuilder : IUserBonusBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("UserBonusBuilder");
        private readonly IDateTimeService _dateTimeService;

        public UserBonusBuilder(IDateTimeService dateTimeService)
        {
            _dateTimeService = dateTimeService;
        }

        public List<UserBonus> ToUserBonuses(List<UserBonusDto> bonusesFrontend)
        {
            return bonusesFrontend.Select(ToUserBonus).ToList();
        }

        private UserBonus ToUserBonus(UserBonusDto bonusDto)
        {
            if (bonusDto.skuUnits.Length == 0)
            {
                Log.Info("Bonus from bonus frontend without SkuData");
            }

            var stage = GetBonusStage(bonusDto.bonusStage);
            // Expiry is now plus the TTL: a TTL of 60000 ms yields one minute from now, and a
            // negative TTL puts the expiry in the past.
            var expirationTimeUTC = _dateTimeService.UtcNow().AddMilliseconds(bonusDto.activeTtlMillis);
            // A Ready bonus with a TTL of zero or less is treated as never expiring, so it gets
            // DateTime.MaxValue instead of the current time.
            if (stage == BonusStage.Ready && bonusDto.activeTtlMillis <= 0)
            {
                //userBonus that is already cashed has zero value in stage.
                //userBonus that is not expired also has zero value as expire time.
                //here we suggest that userBonus that is already cashed is not expired
                expirationTimeUTC = DateTime.MaxValue;
            }

            return new UserBonus(bonusDto.createdTs, expirationTimeUTC, bonusDto.id, bonusDto.bonusTypeId,
                bonusDto.skuUnits, bonusDto.additionalData, true);
        }

        private BonusStage GetBonusStage(string stage)
        {
            // Null, empty and whitespace-only strings map to Unknown. Other text is matched to a
            // BonusStage name ignoring case, so "ready" gives Ready, and text that matches no name
            // makes Enum.Parse throw.
            if (string.IsNullOrEmpty(stage) || string.IsNullOrWhiteSpace(stage))
                return BonusStage.Unknown;
            return (BonusStage)Enum.Parse(typeof(BonusStage), stage, true);
        }
    }
}
