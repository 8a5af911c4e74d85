/*
 * Builds the command that shows the coin grab repeat win amount popup. Build casts the event info
 * to CoinsGrabRepeatWinAmountShowPopupEventInfo. It passes that event's prize pool, with a
 * formatter built from DefaultRangeFormatterInfos, to ShowCoinsGrabRepeatWinAmountPopupCommand.
 */
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using SM.TextValueFormatter.Implementation.Container;
using static SM.TextValueFormatter.RangeFormatterInfoPresets;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    public class ShowCoinsGrabRepeatWinAmountPopupCommandBuilder : IShowPopupCommandBuilder
    {
        private readonly string _popupPath;

        public ShowCoinsGrabRepeatWinAmountPopupCommandBuilder(string popupPath = null)
        {
            // Unlike the other builders, this one has no fallback path, so a null popupPath is
            // passed on unchanged.
            _popupPath = popupPath;
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            // Any other event info type makes this cast throw InvalidCastException.
            var info = (CoinsGrabRepeatWinAmountShowPopupEventInfo)showPopupEventInfo;

            // No showing behavior argument is passed here.
            return new ShowUnitPopupCommand<ShowCoinsGrabRepeatWinAmountPopup>(context.Controller,
                context.LoadingOverlayFactory,
                new ShowCoinsGrabRepeatWinAmountPopupCommand(_popupPath, context.MachineUiFactory, info.PrizePool, new RangeFormatContainer(DefaultRangeFormatterInfos)),
                context.StopTokenSource);
        }
    }
}
