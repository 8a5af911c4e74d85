/*
 * Creates the reels jackpot win popup of type T from the given resource path, gives it the digit
 * formatter and the prize pool, starts its animation, and exposes the popup as Result.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
	public class ReelsJackpotInitializeWinPopupCommand<T> : ICommandWithResult<T> where T : ReelsJackpotWinPopupBase
	{
		private readonly string _path;
		private readonly MachinesUIFactory _machineUiFactory;
		private readonly double _prizePool;
		private readonly IValueFormatter _formatter;

		public ReelsJackpotInitializeWinPopupCommand(string path, MachinesUIFactory machineUiFactory, double prizePool, IValueFormatter formatter)
		{
			_path = path;
			_machineUiFactory = machineUiFactory;
			_prizePool = prizePool;
			_formatter = formatter;
		}

		public void Execute()
		{
			// Each Execute creates a new popup, and Result refers only to the latest one.
			Result = (T) _machineUiFactory.CreateAndInitialize<T>(_path).WithDigitFormatter(_formatter).WithTotalWin(_prizePool).StartAnimation();
		}

		public T Result { get; private set; }
	}
}
