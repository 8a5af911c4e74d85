/*
 * Converts the server's CommonResponse into this bonus's DTO for each phase. Start and restore
 * DTOs carry the free-spin count read from additionalValues. Click and finish share CreatePickDto,
 * which carries the picked items and, only for Finish, the dimmed items. The analyzer that picks
 * the phase is built from a start predicate and a restore predicate.
 */
using System;
using System.Collections.Generic;
using Core.Utils;
using BRITEVEX.GameNRE.Model.Data;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus;

namespace BRITEVEX.Machines.Slots.Bonus.ChooseActiveGameFieldForFsBonus
{
	public class ChooseActiveGameFieldForFsBonusDataBuilder : BonusDataBuilderBase
	{
		/// <summary>
		/// Start uses empty item arrays, so no item animation is built for it.
		/// </summary>
		protected override BonusDtoBase CreateStartDto(GameNRE.Model.CommonResponse response, BonusGameState bonusGameState)
		{
			return new ChooseActiveGameFieldForFsBonusDto(
				Array<PrizeItem>.Empty,
				Array<PrizeItem>.Empty,
				Array<PrizeItem>.Empty,
				bonusGameState,
				GetNumberFreeSpins(response.additionalValues));
		}

		protected override BonusDtoBase CreateRestoreDto(GameNRE.Model.CommonResponse response, BonusGameState bonusGameState)
		{
			return new ChooseActiveGameFieldForFsBonusDto(
				Array<PrizeItem>.Empty,
				GetRestoringItems(response),
				Array<PrizeItem>.Empty,
				bonusGameState,
				GetNumberFreeSpins(response.additionalValues));
		}

		protected override BonusDtoBase CreateClickDto(GameNRE.Model.CommonResponse response, BonusGameState bonusGameState)
		{
			return CreatePickDto(response, bonusGameState);
		}

		protected override BonusDtoBase CreateFinishDto(GameNRE.Model.CommonResponse response, BonusGameState bonusGameState)
		{
			return CreatePickDto(response, bonusGameState);
		}

		protected override MiniGameDefaultBonusStateProvider GetAnalyzer()
		{
			return new MiniGameDefaultBonusStateProvider(new BonusItemInfoStateStartPredicate(),
				new MiniGameRestoreStatePredicate());
		}

		/// <summary>
		/// dimmedItems stays null unless the state has the Finish flag. RestoredItems is null, and
		/// FreeSpins falls back to 0.
		/// </summary>
		private BonusDtoBase CreatePickDto(GameNRE.Model.CommonResponse response, BonusGameState bonusGameState)
		{
			var pickedItems = response.bonusItemInfo.pickedItems;
			PrizeItem[] dimmedItems = null;
			if (bonusGameState.HasFlag(BonusGameState.Finish))
			{
				dimmedItems = response.bonusItemInfo.dimmedItems;
			}
			return new ChooseActiveGameFieldForFsBonusDto(pickedItems, null, dimmedItems, bonusGameState);
		}

		/// <summary>
		/// The ?? keeps the restore DTO from holding null, because GetWinItemsAnimation reads the
		/// array's Length.
		/// </summary>
		private PrizeItem[] GetRestoringItems(GameNRE.Model.CommonResponse response)
		{
			return response.bonusItemInfo.restoringItems ?? Array<PrizeItem>.Empty;
		}

		/// <summary>
		/// A missing "FREE_SPINS" key gives 0. Convert.ToInt32 accepts a boxed number or a numeric
		/// string, so "10" becomes 10, and a non-numeric string throws FormatException.
		/// </summary>
		private static int GetNumberFreeSpins(Dictionary<string, object> additionalValues)
		{
			if (!additionalValues.ContainsKey("FREE_SPINS"))
			{
				return 0;
			}
			return global::System.Convert.ToInt32(additionalValues["FREE_SPINS"]);
		}
	}
}
