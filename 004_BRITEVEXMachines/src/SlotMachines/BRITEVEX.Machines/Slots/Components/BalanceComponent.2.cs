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
    // The newer form of BalanceComponent, which the newer machines' balance components (ManualBalanceComponent,
    // CashSlotsBalanceComponent, FeatureBetBalanceComponent, ReelsJackpotBalanceComponent, ...) are built on:
    // the player's coins are IBalanceProvider's balance (real balance, and the won coins not yet shown as its
    // delta) and the experience goes to IUserInfoService. The same spin flow (BalanceComponent.cs) runs on
    // whichever state the constructor was given; the older form (GameSession) is left as it was.
    public partial class BalanceComponent
    {
        #region Fields

        private readonly IUserInfoService _userInfoService;
        private readonly IBalanceProvider _balanceProvider;
        private readonly ICommandFactory _commandFactory;

        #endregion

        #region Constructors

        // Protected: the container builds BalanceComponent itself by its public (older) constructor;
        // the newer subclasses hand their own arguments on to this one.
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

        // The player's coins as the client keeps them (the real balance in the newer form: what is shown plus the
        // won coins still to be shown).
        protected double ClientBalance
        {
            get { return _balanceProvider != null ? _balanceProvider.Balance.RealBalance : _gameSession.Balance; }
        }

        #endregion

        #region Methods

        // Takes the spin's bet off the player's coins.
        protected virtual void DecreaseBalance()
        {
            if (_balanceProvider != null)
            {
                _balanceProvider.Balance.DecreaseBalance(_betManager.TotalBet);
                return;
            }

            _gameSession.Balance -= _betManager.TotalBet;
        }

        // Adds coins won to the player's coins. In the newer form a win the spin's answer already put into the real
        // balance waits as the balance's delta: that part is shown (the delta goes down), anything beyond it is new.
        private void IncreaseBalance(double amount)
        {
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
            if (amount < 0)
            {
                balance.DecreaseBalance(-amount);
                return;
            }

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

        // The newer form has no popup factories: a balance desync is reported as the balance itself reports one.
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
