using EventBus;
using Evtero.Ext;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using System;

using BonusGameData = BonusGame.Api.Model.Dto.BonusGameData;
using BonusGameWinDataDto = SM.BonusGame.Common.BonusGameWinDataDto;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Rewards
{
    /// <summary>
    /// Credits a bonus game's coin prize when the bonus game manager applies rewards. The prize
    /// arrives earlier through BonusGameFinishedWithPrize and is held as a single pending win.
    /// DoReward pays it only when the finished bonus game equals the prize's bonus game info, then
    /// clears it so it is paid once. A newer prize event that arrives before DoReward replaces the
    /// pending one.
    /// </summary>
    public class BonusGameCoinsRewardComponent : SlotComponentBase, IBonusGameReward
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IBalanceProvider _balanceProvider;
        private IDisposable _subscriptionToken;
        private BonusGameWinDataDto _bonusGameWinDataDto;

        public BonusGameCoinsRewardComponent(IEventBusSubscriber eventBusSubscriber, IBalanceProvider balanceProvider)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _balanceProvider = balanceProvider;
        }

        public void DoReward(BonusGameData bonusGameData)
        {
            if (_bonusGameWinDataDto == null || !bonusGameData.Equals(_bonusGameWinDataDto.BonusGameInfo)) { return; }

            var winAmount = _bonusGameWinDataDto.WinAmount;

            // The new real balance is the old one plus the win, so 1000 with a win of 250 becomes
            // 1250. The delta is then decreased by that same 250.
            _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + winAmount, winAmount);
            _balanceProvider.Balance.DecreaseDelta(winAmount);
            _bonusGameWinDataDto = null;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _subscriptionToken = _eventBusSubscriber.Subscribe<object>("SM.BonusGame",
            "BonusGameFinishedWithPrize", OnBonusGameFinishedWithPrize);
        }

        protected override void OnDispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            base.OnDispose();
        }

        private void OnBonusGameFinishedWithPrize(object data)
        {
            // The payload is cast directly, so a payload of any other type throws
            // InvalidCastException.
            _bonusGameWinDataDto = (BonusGameWinDataDto)data;
        }
    }
}
