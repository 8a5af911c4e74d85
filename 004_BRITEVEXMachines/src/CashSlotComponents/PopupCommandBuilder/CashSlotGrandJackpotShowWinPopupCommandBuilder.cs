/*
 * Builds the command that shows the grand jackpot win popup for a reel jackpot event. Build casts
 * the event info to ReelsJackpotShowPopupEventInfo and resolves the popup path. It then wraps an
 * initialize command that loads that path and formats the prize pool with the simple range preset.
 * The path is resolved once and stored on the builder, so the first jackpot index seen fixes the
 * path for every later build.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using SM.TextValueFormatter.Implementation.Container;
using static SM.TextValueFormatter.RangeFormatterInfoPresets;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    public class CashSlotGrandJackpotShowWinPopupCommandBuilder : IShowPopupCommandBuilder
    {
        /// <summary>
        /// Holds the popup path; null means it is derived from the jackpot index on the first
        /// Build, after which it stays fixed.
        /// </summary>
        private string _path;

        public CashSlotGrandJackpotShowWinPopupCommandBuilder(string path = null)
        {
            _path = path;
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            // Any other event info type makes this cast throw InvalidCastException.
            var info = (ReelsJackpotShowPopupEventInfo) showPopupEventInfo;
            // Only the first build with a null path fills it in, so later events with a different
            // JackpotIndex reuse that same path.
            if (_path == null)
            {
                _path = string.Format("slot/popups/jackpotWin/{0}.object", CashSlotConstants.JackpotsName[info.JackpotIndex]);
            }
            // Uses the context's default showing behavior.
            return new ShowUnitPopupCommand<CashSlotGrandJackpotPopup>(context.Controller,
                context.LoadingOverlayFactory,
                new ReelsJackpotInitializeWinPopupCommand<CashSlotGrandJackpotPopup>(_path,
                    context.MachineUiFactory,
                    info.PrizePool,
                    new RangeFormatContainer(TextValueFormatter.RangeFormatterInfoPresets.SimpleRangeFormatContainer)),
                context.StopTokenSource,
                context.DefaultShowingBehavior);
        }
    }
}
