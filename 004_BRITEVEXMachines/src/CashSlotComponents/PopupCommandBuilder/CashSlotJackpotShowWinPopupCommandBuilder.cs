/*
 * Builds the command that shows a jackpot win as a simple floating popup with text. The popup file
 * is picked per event by looking up the jackpot index in a name table, which is either injected or
 * taken from CashSlotConstants.JackpotsName. The event info itself is handed to the initialize
 * command along with the prize pool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    public class CashSlotJackpotShowWinPopupCommandBuilder : IShowPopupCommandBuilder
    {
        /// <summary>
        /// Maps a jackpot index to the name used in the popup file path.
        /// </summary>
        private readonly Dictionary<int, string> _jackpotsNames;

        public CashSlotJackpotShowWinPopupCommandBuilder(Dictionary<int, string> jackpotsNames = null)
        {
            // A null argument falls back to the shared constant table.
            _jackpotsNames = jackpotsNames ?? CashSlotConstants.JackpotsName;
        }

        public string GetPopupPath(ReelsJackpotShowPopupEventInfo info)
        {
            // The Dictionary indexer throws KeyNotFoundException for an index missing from the
            // table. For example, an index mapped to "Mini" gives
            // "slot/popups/jackpotWin/Mini.object".
            var jackpotName = _jackpotsNames[info.JackpotIndex];
            return string.Format("slot/popups/jackpotWin/{0}.object", jackpotName);
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            var info = (ReelsJackpotShowPopupEventInfo) showPopupEventInfo;

            // No showing behavior argument is passed here, unlike the grand jackpot builder.
            return new ShowUnitPopupCommand<SimpleFloatingWithTextPopup>(context.Controller,
                context.LoadingOverlayFactory,
                new SimpleFloatingPopupInitializeWithTextCommand<SimpleFloatingWithTextPopup>(GetPopupPath(info),
                    context.MachineUiFactory,
                    info.PrizePool,
                    info),
                context.StopTokenSource);
        }
    }
}
