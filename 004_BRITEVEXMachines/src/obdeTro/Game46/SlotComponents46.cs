/*
 * Configures game 46 with Wild Luck versions of the free-spin animation, icon enumerator, balance,
 * end free-spin popup, free-spin indicator and gift popups, and with the plain RegularWild action
 * plan builder. Both the regular and the infinite free-spin sound components are appended, along
 * with a Wild Luck free-spin bottom panel and a Wild Luck banner animation.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game46;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents46 : DefaultSlotComponents
	{
		public SlotComponents46(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Replace(typeof(FreespinAnimationComponent), typeof(WildLuckFreeSpinAnimationComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(WildLuckFreeSpinReelsComponent));
			Replace(typeof (ActionPlanBuilderComponent), typeof (RegularWildActionPlanBuilderComponent));
			Replace(typeof(BalanceComponent), typeof(WildLuckBalanceComponent));		
			Replace(typeof(EndFreespinPopupComponent), typeof(WildLuckEndFreespinPopupComponent));
			Replace(typeof(FreeSpinsIndicatorComponent), typeof(WildLuckFreeSpinsIndicatorComponent));
			Replace(typeof(GiftPopupsComponent), typeof(WildLuckGiftPopupsComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Append(typeof(FreeSpinsInfiniteSoundComponent));
			Append(typeof(WildLuckFreespinBottomPanelComponent));
			Append(typeof(WildLuckBannerAnimationComponent));
		}
	}
}
