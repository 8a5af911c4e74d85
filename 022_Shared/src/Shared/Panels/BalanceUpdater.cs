/*
 * Passes GameSession balance changes on as BalanceChanged, carrying a Duration value.
 * UpdateBalance sets Duration before writing the balance, so the handler sees the caller's value.
 * ResetBalance uses 0. After each event Duration goes back to 500. So UpdateBalance(x, 200) raises
 * 200, and a later change made straight on the session raises 500.
 */
using System;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotMachines.Controllers;
using BRITEVEX.Shared.SlotMachines.Reels.Info;

namespace BRITEVEX.Shared.Panels
{
    public class BalanceUpdater : IDisposable
    {
        private const Int32 DefaultDuration = 500;
        private readonly GameSession _gameSession;

        public Int32 Duration 
        {
            get;
            set;
        }

        public event Action<Int32> BalanceChanged = delegate { };

        public BalanceUpdater(GameSession gameSession)
        {
            _gameSession = gameSession;
            _gameSession.BalanceChanged += GameSessionBalanceChanged;
        }

        public void UpdateBalance(Double balance, Int32 duration = DefaultDuration)
        {
            Duration = duration;
            _gameSession.Balance = balance;
        }

        public void ResetBalance()
        {
            Duration = 0;
            _gameSession.Balance = 0;
        }

        private void GameSessionBalanceChanged()
        {
            BalanceChanged(Duration);
            Duration = DefaultDuration;
        }

        public void Dispose()
        {
            _gameSession.BalanceChanged -= GameSessionBalanceChanged;
        }
    }
}
