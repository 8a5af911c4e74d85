/*
 * Configures game 261. It removes the anticipator activator, uses the plain RegularWild action
 * plan builder, and swaps the free-spin animation, icon model, balance and free-spin background
 * for Flaming Devils versions. The five-in-a-row popup becomes
 * FiveInRowExceptFreeSpinsPopupComponent. The regular free-spin sound and a Flaming Devils
 * free-spin bottom panel are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game261;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents261 : DefaultSlotComponents
	{
		public SlotComponents261(ComponentFactory serviceLocator)
			: base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Remove(typeof(AnticipatorActivatorComponent));
            Replace(typeof(ActionPlanBuilderComponent),typeof(RegularWildActionPlanBuilderComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(FlamingDevilsFreespinAnimationComponent));
			Replace(typeof(IconModelComponent), typeof(FlamingDevilsIconModelComponent));
			Replace(typeof(BalanceComponent), typeof(FlamingDevilsBalanceComponent));
			Replace(typeof(FreeSpinsBackgroundComponent), typeof(FlamingDevilsFreeSpinsBackgroundComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(FiveInRowExceptFreeSpinsPopupComponent));            
			Append(typeof(FreeSpinsRegularSoundComponent));
			Append(typeof(FlamingDevilsFreespinBottomPanelComponent));
		}
	}
}
