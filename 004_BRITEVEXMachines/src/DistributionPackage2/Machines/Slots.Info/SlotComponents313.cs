/*
 * Sets up slot 313, the only slot here whose calls run in the constructor body, after
 * base(controllerContext) returns, rather than in a Configure override. It removes three types:
 * the start-freespin popup, the bonus animation and the promo sticky-wild type. It makes seven
 * Replace calls with WildSeasons and long-icon substitutes, and appends eight types for sticky
 * wilds, sunshine features, recovery and scatters.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game313;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents313 : DefaultSlotComponents
    {
        public SlotComponents313(ComponentFactory controllerContext) : base(controllerContext)
        {
            // Wild seasons use F111 model. There is no bonus, no need for stub popup
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));
            Remove(typeof(Components.Animations.BonusAnimationComponent));

            Replace(typeof(IconEnumeratorComponent), typeof(WildSeasonsIconEnumeratorComponent));

            Replace(typeof(IconModelComponent), typeof(WildSeasonsIconModelComponent));

            // Slot 321 also uses LongIconReelConfigComponent and pairs it there with long-icon
            // enumerator and model types.
            Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));

            // Both arguments are fully qualified because the two popup types live in different
            // PopupsComponents namespaces; slot 324 also passes this type to Replace.
            Replace(typeof(Components.PopupsComponents.LobbyPopups.FiveInRowPopupComponent), typeof(Components.PopupsComponents.LongIconFiveInRowPopupComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(WildSeasonsActionPlanBuilderComponent));

            Replace(typeof(IconRenderObjectComponent), typeof(WildSeasonsIconRenderObjectComponent));

            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(WildSeasonsFreespinAnimationComponent));

            // The promo sticky-wild type is removed, and StickyWildComponent is appended right
            // after it.
            Remove(typeof(Components.Promotions.StickyWilds.StickyWildWithPromoComponent));
            Append(typeof(StickyWildComponent));
            Append(typeof(WildSeasonsFreeSpinSoundComponent));
            Append(typeof(WildSeasonsSunshineObjectComponent));
            Append(typeof(WildSeasonsSunshineWildComponent));
            Append(typeof(WildSeasonsStartSlotFeatureComponent));
            Append(typeof(WildSeasonsFreeSpinRecoveryComponent));
            Append(typeof(WildSeasonsScatterComponent));
            Append(typeof(UpdateIconInfoComponent));
        }
    }
}
