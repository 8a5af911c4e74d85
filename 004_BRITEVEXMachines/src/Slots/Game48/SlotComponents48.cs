/*
 * Configures game 48. It appends the regular free-spin sound, removes the default free-spin start
 * popup, and swaps in the bonus-blink action plan builder and a multi-bonus icon model.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game48;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents48 : DefaultSlotComponents
	{
		public SlotComponents48(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsRegularSoundComponent));
            Remove(typeof(DefaultStartFreespinPopupComponent));        
		    Replace(typeof (ActionPlanBuilderComponent), typeof(BonusBlinkActionBlanBuilderComponent));
            Replace(typeof (IconModelComponent), typeof (MultiBonusIconModelComponent));
		}
	}
}
