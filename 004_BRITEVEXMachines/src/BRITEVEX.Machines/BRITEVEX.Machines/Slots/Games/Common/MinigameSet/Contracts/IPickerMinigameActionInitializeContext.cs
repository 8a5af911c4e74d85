/*
 * Passed to the Initialize of picker minigame action builders: a slot event dispatcher and a
 * promotion-enabled provider.
 */
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
	public interface IPickerMinigameActionInitializeContext
	{
		ISlotEventDispatcher EventDispatcher { get; }

		IPromotionEnabledProvider PromotionEnabledProvider { get; }
	}
}
