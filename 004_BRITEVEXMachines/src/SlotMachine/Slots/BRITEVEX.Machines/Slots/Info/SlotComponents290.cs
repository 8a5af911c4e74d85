/*
 * Overrides Configure to rebuild the component list for one game. It removes the default free-spin
 * start popup and the promo sticky-wild component, and substitutes eight base types covering reel
 * config, icon enumeration, icon model and rendering, the five-in-row popup, anticipation and reel
 * sound. It then appends sticky-wild, free-spin recovery, scatter, sound, bet-range and icon-info
 * components.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game290;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents290 : DefaultSlotComponents
	{
		public SlotComponents290(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(WildPixiesActionPlanBuilderComponent));
			Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(WildPixiesIconEnumeratorComponent));
			Replace(typeof(IconModelComponent), typeof(WildPixiesIconModelComponent));
			Replace(typeof(IconRenderObjectComponent), typeof(WildPixiesIconRenderObjectComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(LongIconFiveInRowPopupComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(WildPixiesAnticipatorActivatorComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
			// StickyWildWithPromoComponent is removed here and StickyWildComponent is appended on
			// the next line, so the pair exchanges one sticky-wild type for the other.
			Remove(typeof(StickyWildWithPromoComponent));
			Append(typeof(StickyWildComponent));
			Append(typeof(WildPixiesFreeSpinRecoveryComponent));
			Append(typeof(WildPixiesScatterComponent));
			Append(typeof(WildPixiesFreeSpinsInfiniteSoundComponent));
			Append(typeof(RangeBetManagerConfigComponent));
			Append(typeof(UpdateIconInfoComponent));
		}
	}
}
