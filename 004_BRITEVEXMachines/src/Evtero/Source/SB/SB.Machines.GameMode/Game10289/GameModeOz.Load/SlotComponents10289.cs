/*
 * Component set for game 10289, built on the default slot components. It drops the in-a-row popup.
 * It substitutes game-specific icon model, mega win popup, icon render object, action plan builder
 * and portrait bottom panel components for their defaults.
 */
using BRITEVEX.Machines.GameMode.Games.Game10289.Slot;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.GameMode.Games.Game10289
{
    public class SlotComponents10289 : DefaultSlotComponents
    {
        public SlotComponents10289(ComponentFactory controllerContext)
            : base(controllerContext, null)
        {
        }

        /// <summary>
        /// Each Replace names the default component type first and its substitute second; the
        /// removal runs before the replacements.
        /// </summary>
        protected override void Configure()
        {
            Remove(typeof (NInRowPopupComponent));
            Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent), false);
            Replace(typeof(MegaWinPopupComponent), typeof(GameModeOzMegaWinPopupComponent), false);
            Replace(typeof(IconRenderObjectComponent), typeof(GameModeOzIconRenderObjectComponent), false);
            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent), false);
            Replace(typeof(DefaultBottomPanelComponent), typeof(GameModeOzPortraitBottomPanelComponent), false);
        }
    }
}
