/*
 * Configures game 277 with Queen Desert versions of the action plan builder, icon model and reel
 * sound model, and with the additional free-spin start popup. The default scatter animation
 * component is removed. A Queen Desert scatter minigame and an alternating free-spin sound
 * component are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game277;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents277 : DefaultSlotComponents
	{
		public SlotComponents277(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Replace(typeof(ActionPlanBuilderComponent), typeof(QueenDesertActionPlanBuilderComponent));
			Replace(typeof(IconModelComponent), typeof(QueenDesertIconModelComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(QueenDesertReelSoundModelComponent));
			Remove(typeof(ScatterAnimationComponent));
			Append(typeof(QueenDesertScatterMinigameComponent));
			Append(typeof(QueenDesertAlternatingFreeSpinSoundComponent));
		}
	}
}
