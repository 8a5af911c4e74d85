/*
 * Win amounts from a response: the overall win, free spin figures and flags, and a total bet
 * looked up by average total bet id.
 */
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface IAllWinModel
    {
        double WinAmount { get; }

        double InitialFsWinAmount { get; }
        double FreeSpinsAmount { get; }
        double FreeSpinAccumulatedWinAmount { get; }
        bool HasFreeSpinsAmount { get; }

        double GetTotalBetAmount(int averageTotalBetId);
    }
}
