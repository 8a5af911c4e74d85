/*
 * Collects gift-coin bonuses as they become ready, while the controller is started: OnStart
 * subscribes to BonusReady and OnStop unsubscribes. For the PollsGiftCoins type, it collects
 * through the service and passes the returned balance and coin reward to SetRealBalanceSilent. It
 * then shows a coins animation on the canvas and calls DecreaseDelta with the same amount
 * afterwards. SetAnimationProvider must be called before a bonus is collected, because the
 * provider is read when the animation starts.
 */
using System;
using System.Threading.Tasks;
using App.Shared.Components.Canvases;
using Core;
using Newtonsoft.Json;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SF.Components.Canvases.Transitions;
using SF.Utils;
using BRITEVEX.CommonViews.CoinsAnimation;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Events;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using BRITEVEX.UserBonuses.UI.Strategy;
using Evtero.Components;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.UserBonuses
{
    public class CollectGiftCoinsBonusController : ControllerBase
    {
        private readonly IUserBonusService _userBonusService;
        private readonly IBalance _balance;
        private ICoinsAnimationProvider _coinsAnimationProvider;

        public override bool HasFastInitialization => true;

        public CollectGiftCoinsBonusController(IBalance balance, IUserBonusService userBonusService)
        {
            _balance = balance;
            _userBonusService = userBonusService;
        }

        public void SetAnimationProvider(ICoinsAnimationProvider coinsAnimationProvider)
        {
            _coinsAnimationProvider = coinsAnimationProvider;
        }

        protected override void OnInitialize()
        {

        }

        protected override void OnStart()
        {
            _userBonusService.BonusReady += UserBonusService_OnBonusReadyHandler;
        }

        protected override void OnStop()
        {
            _userBonusService.BonusReady -= UserBonusService_OnBonusReadyHandler;
        }

        protected override void OnDispose()
        {

        }

        private void UserBonusService_OnBonusReadyHandler(UserBonus bonus)
        {
            // Other bonus types are ignored. CollectBonus is started and not awaited, so the
            // handler returns at once.
            if (bonus.BonusType == BonusTypeId.PollsGiftCoins)
            {
                CollectBonus(bonus);
            }
        }

        private async Task CollectBonus(UserBonus bonus)
        {
            var response =
                await _userBonusService.Collect(bonus.BonusId, bonus.BonusType);

            // A null response, or a controller that stopped during the request, ends the flow
            // before any balance change.
            if (!IsControllerAlive || response == null)
            {
                return;
            }

            // One coin amount feeds the silent balance update, the animation and the later
            // DecreaseDelta.
            _balance.SetRealBalanceSilent(response.balance, response.GetCoinRewardAmount());
            PlayGiftCoinsBonus(response.GetCoinRewardAmount());
        }

        private async Task PlayGiftCoinsBonus(double bonusValue)
        {
            // Lock is awaited and released at once, so the animation starts only after the lock
            // has been obtained.
            using (var viewContext = await ViewContext.Lock())
            {
            }

            if (!IsControllerAlive)
            {
                return;
            }

            var control = _coinsAnimationProvider.GetAnimation(bonusValue);
            // Example: with this 7000 ms wait plus the 500 ms after DecreaseDelta, the control
            // stays on the canvas about 7.5 s if the controller is alive, or about 7 s otherwise.
            const int animationTime = 7 * 1000;

            Canvas.AddChild(control);

            await Task.Delay(animationTime);

            // DecreaseDelta is skipped if the controller died during the animation, but the
            // control is removed from the canvas either way.
            if (IsControllerAlive)
            {
                _balance.DecreaseDelta(bonusValue);
                await Task.Delay(500);
            }
            
            Canvas.RemoveChild(control, ComponentRemoveMode.DestroyWithTimeout);
        }
    }
}
