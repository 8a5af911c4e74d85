/*
 * Overrides Configure for one game. It appends line buttons and free-spin sound, removes the
 * default free-spin start popup, and replaces the action plan builder, icon model, anticipator
 * activator and wild activator.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game50;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents50 : DefaultSlotComponents
	{
		public SlotComponents50(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(OldExpandingWildActionPlanBuilderComponent));
			Replace(typeof(IconModelComponent), typeof(HappyDaysIconModelComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(AnticipatorIconActivatorComponent));
			// The wild activator gets the same render-target replacement that two other games in
			// this document use.
			Replace(typeof(WildActivatorComponent), typeof(RenderTargetWildActivatorComponent));
		}
	}
}
