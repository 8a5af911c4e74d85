/*
 * Adjusts the default slot component set. It adds free-spin sounds with states, the spins feature
 * and a welcome sound. It replaces the action plan builder and the anticipator activator with
 * California surfing versions.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game299;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents299 : DefaultSlotComponents
	{
		public SlotComponents299(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Append(typeof(CaliforniaSurfingSpinsFeatureComponent));
			Append(typeof(WelcomeSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(CaliforniaSurfingActionPlanBuilderComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(CaliforniaSurfingAnticipatorActivatorComponent));
			// The long icon model and the long icon enumerator are installed together: both read
			// Params.LongIcons, and the enumerator maps long wilds to the ordinary wild on the
			// starting reels.
			Replace(typeof(IconModelComponent), typeof(CaliforniaSurfingLongIconModelComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(CaliforniaSurfingLongIconEnumeratorComponent));
		}
	}
}
