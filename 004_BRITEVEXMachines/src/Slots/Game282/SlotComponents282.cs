/*
 * Configures game 282 by swapping default components for its own. These are a free-spin truncated
 * icon enumerator and Elvis versions of the action plan builder, free-spin start popup,
 * anticipator activator and mega win popup. A free-spin sound component with states is appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game282;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents282 : DefaultSlotComponents
	{
		public SlotComponents282(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			#region Adding custom logic

			Replace(typeof (IconEnumeratorComponent), typeof (FreeSpinsTruncatedIconEnumeratorComponent));
			Replace(typeof (ActionPlanBuilderComponent), typeof (ElvisActionPlanBuilderComponent));
			Replace(typeof (DefaultStartFreespinPopupComponent), typeof (ElvisStarFreepinPopupComponent));
    
			Replace(typeof(AnticipatorActivatorComponent), typeof(ElvisAnticipatorActivatorComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
            Replace(typeof(MegaWinPopupComponent), typeof(ElvisMegaWinPopupComponent));
			#endregion
		}
	}
}
