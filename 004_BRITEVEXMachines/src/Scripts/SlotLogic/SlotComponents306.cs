/*
 * Customises the default component list for a RichesOfAsgard slot built around a progress panel.
 * Bottom panel, regular-spin animation, autospin and balance become progress-panel variants; icon
 * enumerator, icon model and reel config become long-icon variants. RichesOfAsgard versions take
 * over action-plan building, the end-free-spin popup, anticipator activation and icon rendering.
 * The start popup becomes the additional one and five-in-row the HQ one. Icon-info updates, a
 * range bet-manager config and a played-on-popups free-spin sound are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game306;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents306 : DefaultSlotComponents
    {
       public SlotComponents306(ComponentFactory controllerContext) : base(controllerContext)
       {
       }

        protected override void Configure()
        {
           Append(typeof(FreeSpinsPlayedOnPopupsSoundComponent));

           Replace(typeof(DefaultBottomPanelComponent), typeof(ProgressPanelBottomPanelComponent));
           // AppendAs passes ProgressPanelComponent as its second argument, the same pattern used
           // below for the RichesOfAsgard popups component.
           AppendAs(typeof(RichesOfAsgardProgressPanelComponent), typeof(ProgressPanelComponent));

           Replace(typeof(RegularSpinAnimationComponent), typeof(ProgressBarSpinAnimationComponent));
           Replace(typeof(AutospinComponent), typeof(ProgressPanelAutospinComponent));
           Replace(typeof(BalanceComponent), typeof(ProgressPaneldBalanceComponent));
           Replace(typeof(IconEnumeratorComponent), typeof(RichesOfAsgardLongIconEnumeratorComponent));
           Replace(typeof(IconModelComponent), typeof(RichesOfAsgardLongIconModelComponent));
           Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));
           Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
           Replace(typeof(ActionPlanBuilderComponent), typeof(RichesOfAsgardActionPlanBuilderComponent));
           Replace(typeof(EndFreespinPopupComponent), typeof(RichesOfAsgardEndFreespinPopupComponent));
           Replace(typeof(AnticipatorActivatorComponent), typeof(RichesOfAsgardAnticipatorActivatorComponent));
           Replace(typeof(FiveInRowPopupComponent), typeof(HQFiveInRowPopupComponent));
           Replace(typeof(IconRenderObjectComponent), typeof(RichesOfAsgardIconRenderObjectComponent));
           Append(typeof(UpdateIconInfoComponent));
           AppendAs(typeof(RichesOfAsgardPopupsComponent), typeof(ProgressPanelPopupsComponent));
           Append(typeof(RangeBetManagerConfigComponent));
        }
    }
}
