/*
 * Builds the command that shows the welcome coin grab popup from a fixed scene file. The event
 * info goes to the initialize command without being cast, so this builder accepts any
 * IShowPopupCommandBuilder event info. The popup is shown with the context's default showing
 * behavior.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    public class CashSlotWelcomeCoinGrabShowPopupCommandBuilder : IShowPopupCommandBuilder
    {
        /// <summary>
        /// Scene file for the popup; it defaults to the coin grab win object and is fixed at
        /// construction.
        /// </summary>
        private readonly string _popupPath;

        public CashSlotWelcomeCoinGrabShowPopupCommandBuilder(string popupPath = "slot/popups/freespins/win/CoinGrab.object")
        {
            _popupPath = popupPath;
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            // The popup type is CashSlotWelcomeCoinGrabPopup, so its back-to-game button closes
            // it.
            return new ShowUnitPopupCommand<CashSlotWelcomeCoinGrabPopup>(context.Controller,
                context.LoadingOverlayFactory,
                new SimpleFloatingPopupInitializeCommand<CashSlotWelcomeCoinGrabPopup>(_popupPath,
                    context.MachineUiFactory,
                    showPopupEventInfo),
                context.StopTokenSource,
                context.DefaultShowingBehavior);
        }
    }
}
