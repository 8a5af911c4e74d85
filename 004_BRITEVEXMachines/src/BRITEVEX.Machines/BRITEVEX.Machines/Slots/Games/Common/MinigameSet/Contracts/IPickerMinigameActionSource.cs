/*
 * Builds picker minigame animations as interval actions: start from a start DTO, click from the
 * selected item index, and response from a click DTO, all on one view holder; Initialize supplies
 * the action context.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
	public interface IPickerMinigameActionSource
	{
		AbstractIntervalAction BuildStartAnimation(IPickerMinigameViewHolder viewHolder, PickerStartMinigameDto startMinigameDto);

		AbstractIntervalAction BuildClickAnimation(IPickerMinigameViewHolder viewHolder, int selectedItemIndex);

		AbstractIntervalAction BuildResponseAnimation(IPickerMinigameViewHolder viewHolder, PickerClickMinigameDto clickMinigameDto);

		void Initialize(IPickerMinigameActionInitializeContext context);
	}
}
