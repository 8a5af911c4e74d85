/*
 * Composite total bet. It exposes the current value and a no-argument change event, converts a
 * total bet to a composite value and back, and gives a lower total bet. A second interface shows
 * the low balance popup asynchronously.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts
{
    public interface ICompositeTotalBet
	{
        double CurrentTotalBet { get; }

        event Action CompositeTotalBetChanged;

        double GetCompositeTotalBet(double totalBet);
        double GetLowerTotalBet(double totalBet);

        double GetTotalBetByCompositeTotalBet(double compositeTotalBet);
    }

    public interface ICompositeTotalBetShowLowBalancePopup
    {
        System.Threading.Tasks.Task ShowPopup();
    }
}
