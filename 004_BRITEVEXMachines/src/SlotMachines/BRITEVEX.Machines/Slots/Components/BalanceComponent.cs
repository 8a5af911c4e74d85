/*
 * Keeps the client balance and experience in step with the slot state machine. OnStart subscribes
 * handlers to state transitions, and OnStop removes the same set. Entering MakeRequest awards
 * experience from the total bet times a multiplier read at initialization, compares the server
 * balance with the client balance, and deducts the bet outside free spins. Entering Stop adds the
 * spin's win, and entering gift or free spin states copies the server's bet settings into the bet
 * manager. Win events arriving through HandleEvent also increase the balance. Dev-build checks
 * count consecutive server/client mismatches and show a popup from the second one in a row.
 */
#region using directives

using System;
using System.Diagnostics;

using Evtero.Ext;

using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra.Extentions;
using SYDENOR.Common.Data.Log;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;

using Unit = Evtero.Unit;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;

#endregion

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class BalanceComponent : SlotComponentBase
    {
        #region Fields

        private readonly GameSession _gameSession;
        private readonly BetManager _betManager;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private double _xpMultiplier;
        private int _tryCheckBalanceCount;
        private int _tryCheckXpCount;

        #endregion

        #region Constructors

        public BalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
        {
            _gameSession = gameSession;
            _betManager = betManager;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            // The multiplier is copied once here, so every later AddExperience uses this snapshot.
            _xpMultiplier = StartGameResponse.ExperienceMultiplier;
        }

        protected override void OnStart()
        {
            // The AddBalance method group resolves to the overload matching the event's delegate,
            // here the two-response one that forwards current.WinAmount.
            StateMachine.Stop.ParamedEntered += AddBalance;
            StateMachine.MakeRequest.ParamedEntering += AddExperience;
            StateMachine.MakeRequest.ParamedEntering += SubstractBet;
            StateMachine.BeginGiftSpins.ParamedEntering += UpdateBet;
            StateMachine.BeginFreeSpins.ParamedEntering += UpdateBet;
            StateMachine.FreeSpin.ParamedEntering += UpdateBet;
            StateMachine.GiftSpin.ParamedEntering += UpdateBet;
        }

        /// <summary>
        /// Removes exactly the handlers added in OnStart, so a stop followed by a start does not
        /// leave duplicate subscriptions.
        /// </summary>
        protected override void OnStop()
        {
            StateMachine.Stop.ParamedEntered -= AddBalance;
            StateMachine.MakeRequest.ParamedEntering -= AddExperience;
            StateMachine.MakeRequest.ParamedEntering -= SubstractBet;
            StateMachine.BeginGiftSpins.ParamedEntering -= UpdateBet;
            StateMachine.BeginFreeSpins.ParamedEntering -= UpdateBet;
            StateMachine.FreeSpin.ParamedEntering -= UpdateBet;
            StateMachine.GiftSpin.ParamedEntering -= UpdateBet;
        }

        protected virtual void AddExperience(SpinResponseEx current, SpinResponseEx previous)
        {
            // Example: TotalBet 200 and multiplier 1.5 give 300 experience points.
            var xp = _betManager.TotalBet * _xpMultiplier;
            AddExperiencePoints(xp);
        }

        protected virtual void AddBalance(double amount)
        {
            IncreaseBalance(amount);
        }

        protected override bool HandleEvent(IEvent e)
        {
            var winAmountEvt = e as WinAmountEvent;
            if (winAmountEvt != null)
            {
                ProcessWinAmountEvent(winAmountEvt);
            }

            return base.HandleEvent(e);
        }

        protected virtual void ProcessWinAmountEvent(WinAmountEvent e)
        {
            // A bonus game that ends with no free spins left, but with some awarded, has its win
            // added to the bonus response's FreeSpinsAmount. Example: TotalFreeSpins 10,
            // FreeSpins.Count 0 and WinAmount 50 add 50 there. The balance is increased by the win
            // in every case.
            var bg = e as BonusGameEndedEvent;
            if (bg != null)
            {
                if (StateMachine.Bonus.CurrentResponse.FreeSpins.Count == 0
                    && StateMachine.Bonus.CurrentResponse.TotalFreeSpins > 0)
                {
                    StateMachine.Bonus.CurrentResponse.FreeSpinsAmount += bg.WinAmount;
                }
            }
            IncreaseBalance(e.WinAmount);
        }

        protected virtual void SubstractBet(SpinResponseEx current, SpinResponseEx previous)
        {
            // The check runs before the deduction, so the server balance is compared with the
            // client balance as it stood before this bet.
            CheckBalance(current);

            // While free spins are active, no bet is charged.
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                DecreaseBalance();
            }
        }

        protected virtual void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            AddBalance(current.WinAmount);
        }

        protected virtual void UpdateBet(SpinResponseEx current, SpinResponseEx previous)
        {
            // Restores the server's line count, bet id and multiplier id so the bet manager
            // matches the spin being played.
            _betManager.SetLines(current.Bet.Lines, true);
            _betManager.SetBet(current.Bet.BetId);
            _betManager.SetMultiplier(current.Bet.MultiplierId);
        }

        private void CheckBalance(SpinResponseEx current)
        {
            // Example: server 1000 and client 990 give delta 10. The first mismatch only sets the
            // count to 1, and a second consecutive one shows the popup. Any insignificant delta
            // resets the count.
            var delta = current.UserStatus.Balance - ClientBalance;

            if (delta.IsInsignificant())
            {
                _tryCheckBalanceCount = 0;
                return;
            }

            _tryCheckBalanceCount++;

            // From the second consecutive mismatch on, the popup is requested on every spin until
            // a match resets the count.
            if (_tryCheckBalanceCount > 1)
            {
                ShowMessage(current, delta);
            }
        }

        /// <summary>
        /// Calls to this method are compiled away unless DEV_BUILD is defined, while the counter in
        /// CheckBalance runs in every build.
        /// </summary>
        [Conditional("DEV_BUILD")]
        private async void ShowMessage(SpinResponseEx current, double delta)
        {
            // Without a UI factory, the desync is reported instead of shown as a popup.
            if (_uiFactory == null) { ReportBalanceDesync(current, delta); return; }
            // The caller does not wait for the popup. Its text lists the client balance, the
            // server balance and the delta, in that order.
            await this.CreateAndShowPopup(
                _loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                                .WithText(new PopupTextDescriptor(
                                              AppResources.Popups_title_BalanceDesync,
                                              string.Format(
                                                  AppResources.Popups_line_BalanceDesync,
                                                  ClientBalance.ToCommaSeparatedStringWithFractional(),
                                                  current.UserStatus.Balance.ToCommaSeparatedStringWithFractional(),
                                                  delta.ToCommaSeparatedStringWithFractional()),
                                              AppResources.Popups_btnName_Ok)));
        }

        /// <summary>
        /// Follows the same two-strike pattern as CheckBalance, but for experience, with its own
        /// counter and no null check on the UI factory.
        /// </summary>
        [Conditional("DEV_BUILD")]
        private async void CheckXp(SpinResponseEx current)
        {
            // Compares the server's experience with the session's experience rather than with a
            // client balance field.
            var delta = current.UserStatus.Experience - _gameSession.Experience;

            if (delta.IsInsignificant())
            {
                _tryCheckXpCount = 0;
                return;
            }

            _tryCheckXpCount++;

            if (_tryCheckXpCount > 1)
            {
                await this.CreateAndShowPopup(
                    _loadingOverlayFactory,
                    () => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                                    .WithText(new PopupTextDescriptor(
                                                  AppResources.Popups_title_ExperienceDesync,
                                                  string.Format(
                                                      AppResources.Popups_line_ExperienceDesync,
                                                      _gameSession.Experience.ToCommaSeparatedStringWithFractional(),
                                                      current.UserStatus.Experience.ToCommaSeparatedStringWithFractional(),
                                                      delta.ToCommaSeparatedStringWithFractional()),
                                                  AppResources.Popups_btnName_Ok)));
            }
        }

        #endregion
    }
}
