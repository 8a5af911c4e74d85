/*
 * Edits the default slot component set for this game: four components are added, and most icon,
 * reel, sound and popup defaults are replaced. The configuring lambdas tie icon indices together.
 * Icon 0 uses the bonus pattern and icon 1 the scatter pattern, both are anticipator icons for the
 * reel sound model, and only icon 0 blinks in the action plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game334;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents334 : DefaultSlotComponents
    {
        public SlotComponents334(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof (WelcomeSoundComponent));
            Append(typeof (RangeBetManagerConfigComponent));
            Append(typeof (MojoScatterMinigameComponent));
            Append(typeof (FreeSpinsPlayedOnPopupsSoundComponent));

            Replace<IconModelComponent, MojoIconModelComponent>(c =>
            {
                // Icon 0 uses the "bonus_{0}" pattern and icon 1 the "scatter_{0}" pattern, each
                // with Count 5.
                c.MultiIcons = new[]
                {
                    new MultiIcon
                    {
                        IconIndex =  0,
                        IconPattern = "bonus_{0}",
                        Count = 5
                    },
                    new MultiIcon()
                    {
                        IconIndex = 1,
                        IconPattern = "scatter_{0}",
                        Count = 5
                    }
                };
            });
            // Only icon 0 blinks, while both 0 and 1 are listed as anticipator icons below, so
            // keep these indexes in step with MultiIcons.
            Replace<ActionPlanBuilderComponent, MojoAnticipatorIconBlinkActionPlanBuilderComponent>(c =>
                {c.BlinkIconIndexes = new[] {0};});
            Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));

            Replace(typeof(IconEnumeratorComponent), typeof(MojoIconEnumeratorComponent));
            Replace(typeof(FiveInRowPopupComponent), typeof(SymbolsIconNInRowPopupComponent));
            Replace<ReelSoundModelComponent, MojoAnticipatorReelSoundModelComponent>(c =>
                {c.AnticipatorIcons = new[] {0, 1};
            });
            Replace(typeof(AnticipatorActivatorComponent), typeof(MojoAnticipatorActivatorComponent));

            // The start-free-spin popup is swapped for another popup rather than removed.
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(MojoIconRenderObjectComponent));
        }
    }
}
