/*
 * Implements IDrinkOnUsService with fixed in-memory results and no network calls. FetchBonusInfo
 * returns the same drinks-on-us bonus each time, and Collect returns the same successful coin
 * result, both as already completed tasks.
 */
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using System;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.Dto;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;
using SYDENOR.Common.Model;

namespace BRITEVEX.Shared.DrinksOnUs.Facade
{
	public class FakeDrinksOnUsApi : IDrinkOnUsService
	{
		/// <summary>
		/// Two won cocktails, the first marked extra, and four lost ones. With the controller's
		/// shaker logic, this gives one ProcessSpin step for id 1 and then GameOver on id 3.
		/// </summary>
		public Task<UserBonus> FetchBonusInfo(bool newDesignEnabled)
		{
			var bonusInfo = new DrinksOnUsBonusInfo
			{
				wonCocktails = new []
				{
					new CocktailInfo {cocktailId = 1, multiplier = 10, extraCocktail = true},
					new CocktailInfo {cocktailId = 3, multiplier = 30}
				},
				
				lostCocktails = new[]
				{
					new CocktailInfo {cocktailId = 4, multiplier = 40, extraCocktail = true},
					new CocktailInfo {cocktailId = 5, multiplier = 50, extraCocktail = true},
					new CocktailInfo {cocktailId = 6, multiplier = 60},
					new CocktailInfo {cocktailId = 7, multiplier = 70}
				},
				
				selectedIndex = 1
			};

			// The bonus carries one coins SKU with amount 100 along with the info above.
			var bonus = new UserBonus(0, DateTime.MinValue, string.Empty, BonusTypeId.DrinksOnUs, new []
				{
					new UserBonusSkuUnitDto
					{
						skuId = SkuId.Coins,
						skuData = new UserBonusSkuDataDto
						{
							amount = 100
						}
					},
				},
				bonusInfo, true);
			
			return Task.FromResult(bonus);
		}
	
		public Task<CollectUserBonusResponse> Collect()
		{
			// One successful coins result of 999, so the controller's collect handler takes the
			// balance-update path.
			return Task.FromResult(new CollectUserBonusResponse(
				123123,
				new DrinksOnUsBonusInfo(),
				"10",
				BonusTypeId.Unknown,
				new []
				{
					new UserBonusSkuUnitResultModel(
						UserBonusRewardResultModel.Success,
						new UserBonusSkuUnitDto
						{
							skuId = SkuId.Coins,
							skuData =  new UserBonusSkuDataDto
							{
								amount = 999
							}
						}
					)
				}
			));
		}
	}
}
