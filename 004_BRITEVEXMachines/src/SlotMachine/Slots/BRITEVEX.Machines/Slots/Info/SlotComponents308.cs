/*
 * Overrides Configure for one game. It replaces the action plan builder, in-row popup, icon model,
 * free-spin start popup and icon enumerator types, and appends two free-spin sound components and
 * a welcome sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game308;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents308 : DefaultSlotComponents
	{
		public SlotComponents308(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			// base.Configure() runs before any of the calls below, so they act on whatever
			// component list it sets up.
			base.Configure();
			Replace(typeof(ActionPlanBuilderComponent), typeof(JaguarQueensActionPlanBuilderComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(JaguarQueensNInRowPopupComponent));
			Append(typeof(FreeSpinsInfiniteSoundComponent));
			Append(typeof(FreeSpinsLowSoundOnWinComponent));
			Replace(typeof(IconModelComponent), typeof(JaguarQueensIconModelComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Append(typeof(WelcomeSoundComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(JaguarQueensIconEnumeratorComponent));
		}
	}
}
