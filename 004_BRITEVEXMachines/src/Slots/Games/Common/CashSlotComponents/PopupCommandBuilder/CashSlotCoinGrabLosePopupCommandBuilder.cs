/*
 * Builds the command that shows the coin grab lose popup as a plain SimpleFloatingPopup from a
 * configurable scene file. The event info is passed through uncast, and the popup uses the
 * context's default showing behavior.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    public class CashSlotCoinGrabLosePopupCommandBuilder : IShowPopupCommandBuilder
    {
        /// <summary>
        /// Scene path set only in the constructor; it defaults to the freespins lose scene.
        /// </summary>
        private string _popupPath;

        public CashSlotCoinGrabLosePopupCommandBuilder(string popupPath = "slot/popups/freespins/lose/scene.object")
        {
            _popupPath = popupPath;
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            // The same SimpleFloatingPopup type serves as both the shown unit and the type the
            // initialize command targets.
            return new ShowUnitPopupCommand<SimpleFloatingPopup>(context.Controller,
                context.LoadingOverlayFactory,
                new SimpleFloatingPopupInitializeCommand<SimpleFloatingPopup>(_popupPath,
                    context.MachineUiFactory,
                    showPopupEventInfo),
                context.StopTokenSource,
                context.DefaultShowingBehavior);
        }
    }
}
