/*
 * Builds the repeat-win popup through MachinesUIFactory at the given path with SceneVersion.V3,
 * applies the formatter and prize pool, shows it and keeps the popup as Result.
 */
using ContentSystem.Scenes;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ShowPopupComponent
{
    public class ShowCoinsGrabRepeatWinAmountPopupCommand :
        ICommandWithResult<ShowCoinsGrabRepeatWinAmountPopup>
    {
        private readonly string _path;
        private readonly MachinesUIFactory _machineUiFactory;
        private readonly double _prizePool;
        private readonly IValueFormatter _formatter;

        public ShowCoinsGrabRepeatWinAmountPopupCommand(
            string path,
            MachinesUIFactory machineUiFactory,
            double prizePool,
            IValueFormatter formatter)
        {
            _path = path;
            _machineUiFactory = machineUiFactory;
            _prizePool = prizePool;
            _formatter = formatter;
        }

        public void Execute()
        {
            // The formatter is applied before WithRepeatWin, and Show ends the chain; the value
            // Show returns is what is stored in Result.
            Result = _machineUiFactory.CreateAndInitialize<ShowCoinsGrabRepeatWinAmountPopup>(_path, SceneVersion.V3)
                .WithFormatter(_formatter)
                .WithRepeatWin(_prizePool)
                .Show();
        }

        /// <summary>
        /// Null until Execute has run; each later Execute replaces it with a newly created popup.
        /// </summary>
        public ShowCoinsGrabRepeatWinAmountPopup Result { get; private set; }
    }
}
