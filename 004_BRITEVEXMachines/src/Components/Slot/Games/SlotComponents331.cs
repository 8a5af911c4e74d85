/*
 * Edits the default slot component set for an expanding-wilds game. The icon model, reel engine,
 * wild activator and several other defaults are replaced by expanding-wild or game-specific
 * versions. Welcome sound, start-at-minimum-bet, free-spin feature and free-spins sound components
 * are added. The start-free-spin popup is replaced, not removed.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game331;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents331 : DefaultSlotComponents
    {
        public SlotComponents331(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace(typeof (IconModelComponent), typeof (ExpandingWildsIconModelComponent));
            Replace(typeof(ReelEngineComponent), typeof(ExpandingWildsReelEngineComponent));
            Replace(typeof (IconEnumeratorComponent), typeof(BabylonIconEnumeratorComponent));
            Replace(typeof (FiveInRowPopupComponent), typeof (BabylonFiveInRowPopupComponent));
            Replace(typeof(WildActivatorComponent), typeof(ExpandingWildsActivatorComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(BabylonIconRenderObjectComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(BabylonActionPlanBuilderComponent));
            // Qualified with Components because the ReferenceAnticipators namespace is not among
            // the using directives.
            Replace(typeof(AnticipatorActivatorComponent), typeof(Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(BabylonStartFreespinPopupComponent));
            Append(typeof(WelcomeSoundComponent));
            Append(typeof(OnStartMinBetComponent));
            Append(typeof(BabylonFreespinFeature));
            Append(typeof (FreeSpinsLowSoundOnWinComponent));

        }
    }
}
