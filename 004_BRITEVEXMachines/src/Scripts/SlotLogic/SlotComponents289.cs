/*
 * Customises the default component list for an EnchantedOz slot. Five components are appended: an
 * emerald panel, a free-spins progress panel, a free-spins multiplier panel, a popup component and
 * a free-spin sound with states. Everything else is a Replace. Twelve components get EnchantedOz
 * versions: anticipator activator, autospin, icon enumerator, balance, free-spin, bonus,
 * regular-spin and scatter animations, start and end free-spin popups, action-plan builder and
 * bottom panel. The five-in-row popup becomes the HQ one.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game289;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents289 : DefaultSlotComponents
    {
       public SlotComponents289(ComponentFactory controllerContext) : base(controllerContext)
       {
       }

        protected override void Configure()
        {
           // Replaced rather than removed, so this slot keeps an anticipator activator.
           Replace(typeof(AnticipatorActivatorComponent), typeof(EnchantedOzAnticipatorActivatorComponent));
           Append(typeof(EnchantedOzEmeraldPanelComponent));
           Append(typeof(EnchantedOzFreeSpinsProgressPanelComponent));
           Append(typeof(EnchantedOzFreeSpinsMultiplierPanelComponent));
           Append(typeof(EnchantedOzPopupComponent));
           Append(typeof(FreeSpinsSoundWithStatesComponent));
              
           Replace(typeof(AutospinComponent), typeof(EnchantedOzAutospinComponent));
           Replace(typeof(IconEnumeratorComponent), typeof(EnchantedOzIconEnumeratorComponent));
           Replace(typeof(BalanceComponent), typeof(EnchantedOzBalanceComponent));
           Replace(typeof(FreespinAnimationComponent), typeof(EnchantedOzFreespinAnimationComponent));
           Replace(typeof(BonusAnimationComponent), typeof(EnchantedOzBonusAnimationComponent));
           Replace(typeof(DefaultStartFreespinPopupComponent), typeof(EnchantedOzStartFreespinPopupComponent));
           Replace(typeof(RegularSpinAnimationComponent), typeof(EnchantedOzRegularSpinAnimationComponent));
           Replace(typeof(ActionPlanBuilderComponent), typeof(EnchantedOzActionPlanBuilderComponent));
           Replace(typeof(DefaultBottomPanelComponent), typeof(EnchantedOzBottomPanelComponent));
           Replace(typeof(EndFreespinPopupComponent), typeof(EnchantedOzEndFreespinPopupComponent));
           Replace(typeof(ScatterAnimationComponent), typeof(EnchantedOzScatterAnimationComponent));
           // The only replacement here that is not EnchantedOz-specific.
           Replace(typeof(FiveInRowPopupComponent), typeof(HQFiveInRowPopupComponent));
        }
    }
}
