/*
 * Carries one phase's item arrays and free-spin count from the data builder to the action builder.
 * Each array may be empty or null depending on the phase.
 */
using BRITEVEX.GameNRE.Model.Data;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.ChooseActiveGameFieldForFsBonus
{
	public class ChooseActiveGameFieldForFsBonusDto : BonusDtoBase
	{
		public readonly PrizeItem[] PickedItems;
		public readonly PrizeItem[] RestoredItems;
		public readonly PrizeItem[] DimmedItems;
        /// <summary>
        /// Defaults to 0 when the constructor argument is omitted, as the pick DTOs do.
        /// </summary>
        public readonly int FreeSpins;
		
		public ChooseActiveGameFieldForFsBonusDto(PrizeItem[] pickedItems, PrizeItem[] restoredItems, PrizeItem[] dimmedItems, BonusGameState bonusGameState, int freeSpins = 0) : base (bonusGameState)
		{
			PickedItems = pickedItems;
			RestoredItems = restoredItems;
			DimmedItems = dimmedItems;
            FreeSpins = freeSpins;
		}
	}
}
