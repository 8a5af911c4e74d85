/*
 * Applies balance and experience changes for the balance component. They go to the injected
 * balance provider and user info service when these are present, and to the game session
 * otherwise. A win first pays down any positive delta on the provider's balance, and only the rest
 * is added to the real balance. Balance mismatches are reported through a command obtained from
 * the command factory.
 */
#region using directives

using System;
using System.Globalization;

using SYDENOR.Common.Utils;

using BRITEVEX.Analytics.ExtraExceptions;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;

#endregion

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class BalanceComponent
    {
        #region Fields

        private readonly IUserInfoService _userInfoService;
        private readonly IBalanceProvider _balanceProvider;
        private readonly ICommandFactory _commandFactory;

        #endregion

        #region Constructors

        protected BalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory)
        {
            _userInfoService = userInfoService;
            _balanceProvider = balanceProvider;
            _betManager = betManager;
            _commandFactory = commandFactory;
        }

        #endregion

        #region Properties

        protected IBalanceProvider BalanceProvider
        {
            get { return _balanceProvider; }
        }

        protected IUserInfoService UserInfoService
        {
            get { return _userInfoService; }
        }

        protected ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        /// <summary>
        /// Reads the provider's real balance, or the session balance when there is no provider.
        /// </summary>
        protected double ClientBalance
        {
            get { return _balanceProvider != null ? _balanceProvider.Balance.RealBalance : _gameSession.Balance; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deducts the bet manager's total bet as it stands at the time of the call.
        /// </summary>
        protected virtual void DecreaseBalance()
        {
            if (_balanceProvider != null)
            {
                _balanceProvider.Balance.DecreaseBalance(_betManager.TotalBet);
                return;
            }

            _gameSession.Balance -= _betManager.TotalBet;
        }

        private void IncreaseBalance(double amount)
        {
            // Without a provider the amount goes straight to the session, including negative and
            // insignificant amounts.
            if (_balanceProvider == null)
            {
                _gameSession.Balance += amount;
                return;
            }

            if (amount.IsInsignificant())
            {
                return;
            }

            var balance = _balanceProvider.Balance;
            // A negative win becomes a balance decrease by its absolute value.
            if (amount < 0)
            {
                balance.DecreaseBalance(-amount);
                return;
            }

            // Delta is clamped to the range 0 to amount. Example: with delta 30 and amount 100, 30
            // comes off the delta and 70 goes to the balance; with delta -5, nothing comes off and
            // all 100 is added.
            var fromDelta = Math.Min(Math.Max(balance.Delta, 0), amount);
            if (!fromDelta.IsInsignificant())
            {
                balance.DecreaseDelta(fromDelta);
            }

            var rest = amount - fromDelta;
            if (!rest.IsInsignificant())
            {
                balance.IncreaseBalance(rest);
            }
        }

        private void AddExperiencePoints(double xp)
        {
            if (_userInfoService != null)
            {
                _userInfoService.AddExperience(xp);
                return;
            }

            _gameSession.AddExperience(xp);
        }

        /// <summary>
        /// The client balance, the server balance, the delta and the game id are formatted with the
        /// invariant culture, so the decimal separator does not depend on the device locale.
        /// </summary>
        private void ReportBalanceDesync(SpinResponseEx current, double delta)
        {
            _commandFactory.Get<ReportBalanceDesyncExceptionCommand>().Execute(
                ClientBalance.ToString(CultureInfo.InvariantCulture),
                current.UserStatus.Balance.ToString(CultureInfo.InvariantCulture),
                delta.ToString(CultureInfo.InvariantCulture),
                GameId.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
