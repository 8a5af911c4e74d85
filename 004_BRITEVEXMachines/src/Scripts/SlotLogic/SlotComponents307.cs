/*
 * Customises the default component list for a MermaidMoney slot, making its edits in the
 * constructor after the base constructor rather than in a Configure override. Long-icon model,
 * enumerator and reel config are swapped in. Action-plan builder, wild activator, five-in-row
 * popup and anticipator activator get MermaidMoney versions, and the start popup becomes the
 * additional one. Welcome and infinite free-spin sounds and icon-info updates are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game307;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents307 : DefaultSlotComponents
    {
       public SlotComponents307(ComponentFactory controllerContext) : base(controllerContext)
       {
          Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));

          Replace(typeof(IconModelComponent), typeof(MermaidMoneyLongIconModelComponent));
          Replace(typeof(IconEnumeratorComponent), typeof(MermaidMoneyLongIconEnumeratorComponent));
          Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));
          Replace(typeof(ActionPlanBuilderComponent), typeof(MermaidMoneyActionPlanBuilderComponent));
          Replace(typeof(WildActivatorComponent), typeof(MermaidMoneyWildActivatorComponent));
          Replace(typeof(FiveInRowPopupComponent), typeof(MermaidMoneyFiveInRowPopupComponent));
          Replace(typeof(AnticipatorActivatorComponent), typeof(MermaidMoneyAnticipatorActivatorComponent));

          Append(typeof ( WelcomeSoundComponent ));
          Append(typeof ( FreeSpinsInfiniteSoundComponent ));
          Append(typeof(UpdateIconInfoComponent));
       }

    }
}
