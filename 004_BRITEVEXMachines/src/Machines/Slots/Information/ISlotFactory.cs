/*
 * Disposable factory that returns the ISlotData for a game id.
 */
using System;
using BRITEVEX.Contracts.Slots;

namespace BRITEVEX.Machines.Bind
{
    public interface ISlotFactory : ISlotFactoryInfo, IDisposable
    {
        ISlotData GetSlotData(int gameId);
    }
}
