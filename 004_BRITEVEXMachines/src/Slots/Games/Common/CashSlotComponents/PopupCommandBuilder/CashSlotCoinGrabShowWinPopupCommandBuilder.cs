/*
 * Specializes JackpotShowWinPopupCommandBuilder so that every coin grab win uses one fixed popup
 * file, whatever the jackpot event holds.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder
{
    internal class CashSlotCoinGrabShowWinPopupCommandBuilder : JackpotShowWinPopupCommandBuilder
    {
        private readonly string _popupPath;

        /// <summary>
        /// Passes the formatter and a false flag to the base builder; the popup path defaults to
        /// the money case win object.
        /// </summary>
        public CashSlotCoinGrabShowWinPopupCommandBuilder(IValueFormatter formatter, string popupPath = "slot/popups/freespins/win/MoneyCaseWin.object") : base(formatter, false)
        {
            _popupPath = popupPath;
        }

        /// <summary>
        /// Ignores info entirely and always returns the configured path.
        /// </summary>
        protected override string GetPopupPath(ReelsJackpotShowPopupEventInfo info)
        {
            return _popupPath;
        }
    }
}
