/*
 * Overrides Configure for one game. It appends line buttons, free-spin sound and an always-stop
 * sound, replaces wild activator, icon model, reel sound model and action plan builder with game
 * variants, and removes the default free-spin start popup last.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game43;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents43 : DefaultSlotComponents
	{
		public SlotComponents43(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Append(typeof(BloodyWinsAlwaysStopSoundComponent));
			Replace(typeof(WildActivatorComponent), typeof(BloodyWinsWildActivatorComponent));
			Replace(typeof(IconModelComponent), typeof(BloodyWinsIconModelComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(BloodyWinsReelSoundModelComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(BloodyWinsActionPlanBuilderComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
		}
	}
}
