/*
 * Overrides Configure for one game. It appends line buttons and a stateful free-spin sound,
 * removes the default free-spin start popup, and replaces the wild activator with the
 * render-target variant and the five-in-row popup with a game variant.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game34;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents34 : DefaultSlotComponents
	{
		public SlotComponents34(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(FreeSpinsRegularSoundWithStatesComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Replace(typeof(WildActivatorComponent), typeof(RenderTargetWildActivatorComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(AliceFiveInRowPopupComponent));
		}
	}
}
