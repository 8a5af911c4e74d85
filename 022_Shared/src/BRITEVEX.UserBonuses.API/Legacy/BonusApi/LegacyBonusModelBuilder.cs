/*
 * Converts legacy bonus replies into the shared UserBonus and CollectUserBonusResponse models,
 * representing each legacy bonus as a single coins SKU unit. Listing skips entries with no type,
 * an ignored type or no bonusInfo, and collecting always reports one successful coins result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.StoreBonus;
using BRITEVEX.UserBonuses.API.Legacy.Dto;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	public class LegacyBonusModelBuilder : ILegacyBonusModelBuilder
	{
		/// <summary>
		/// Bonus types in this list are never turned into models.
		/// </summary>
		private static readonly string[] IgnoreBonusList = {"DRINKS_ON_US_BONUS", "MYSTERY_BONUS"};

		public List<UserBonus> BuildUserBonusModel(LegacyBonus[] legacyBonuses)
		{
			var bonusList = new List<UserBonus>();
			// Expects a non-null array; an empty one gives an empty list.
			foreach (var legacyBonus in legacyBonuses)
			{
				if (string.IsNullOrEmpty(legacyBonus.bonusType) ||
				    IgnoreBonusList.Contains(legacyBonus.bonusType) ||
				    legacyBonus.bonusInfo == null)
				{
					continue;
				}

				// Legacy bonuses carry no expiry, so DateTime.MaxValue is used as the end time.
				bonusList.Add(new UserBonus(
					legacyBonus.createdTs,
					DateTime.MaxValue,
					legacyBonus.bonusId,
					BonusTypeIdConverter.ToBonusTypeId(legacyBonus.bonusType),
					new[] {BuildCoinsSkuUnit(legacyBonus)},
					legacyBonus.bonusInfo,
					false));
			}

			return bonusList;
		}

		public CollectUserBonusResponse BuildCollectUserBonusResponseModel(
			CollectLegacyBonusResponse legacyBonusResponse)
		{
			return new CollectUserBonusResponse(
				legacyBonusResponse.balance,
				legacyBonusResponse.bonusInfo,
				legacyBonusResponse.bonusId,
				BonusTypeIdConverter.ToBonusTypeId(legacyBonusResponse.bonusType),
				BuildSkuUnitsResult(legacyBonusResponse));
		}

		private UserBonusSkuUnitDto BuildCoinsSkuUnit(LegacyBonusInfoBase legacyBonus)
		{
			var amount = legacyBonus.bonusValue;
			// Daily store bonuses may report a zero or negative bonusValue with the real amount
			// inside bonusInfo. For example, bonusValue 0 with bonusInfo {amount: 50} gives 50,
			// and a bonusInfo that is not a JObject gives 0.
			if (amount <= 0 && legacyBonus.bonusType == BonusTypeIdConverter.ToString(BonusTypeId.DailyStoreBonus))
			{
				amount = (legacyBonus.bonusInfo as JObject)?.ToObject<StoreBonusInfo>()?.amount ?? 0;
			}

			return new UserBonusSkuUnitDto
			{
				skuId = SkuId.Coins,
				skuData = new UserBonusSkuDataDto
				{
					amount = amount,
				},
			};
		}

		private UserBonusSkuUnitResultModel[] BuildSkuUnitsResult(LegacyBonusInfoBase legacyBonusResponse)
		{
			return new[]
			{
				new UserBonusSkuUnitResultModel(UserBonusRewardResultModel.Success,
					BuildCoinsSkuUnit(legacyBonusResponse)),
			};
		}
	}
}
