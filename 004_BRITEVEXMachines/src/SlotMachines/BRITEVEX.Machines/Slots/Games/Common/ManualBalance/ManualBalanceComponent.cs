/*
 * A balance component that accepts win amounts from outside and can suppress automatic balance
 * additions. A FeatureBuilderEvent is stored for subclasses and left unconsumed. A
 * ManualBalanceEvent is turned into a WinAmountEvent and consumed. Any other event goes to the
 * base handler. While started, it also flushes any pending balance delta as a win each time the
 * state machine enters BeginMakeRequest. AddBalance is skipped whenever ShouldManualSetWinAmount
 * returns true, and subclasses override that check.
 */
using Core.Controllers.Infra.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Components;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.ManualBalance
{
    public class ManualBalanceComponent : BalanceComponent
    {
        protected FeaturesEventDto FeaturesEventDto;

        public ManualBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory) : base(userInfoService, balanceProvider, betManager, commandFactory)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            var featureBuilderEvent = e as FeatureBuilderEvent;
            if (featureBuilderEvent != null)
            {
                FeaturesEventDto = featureBuilderEvent.FeaturesEventDto;
                // Storing the DTO does not consume the event, so other handlers still receive it.
                return false;
            }

            var manualWinAmountEvent = e as ManualBalanceEvent;
            if (manualWinAmountEvent != null)
            {
                // The false flag is passed through to WinAmountEvent, and true marks the event as
                // consumed.
                ProcessWinAmountEvent(new WinAmountEvent(manualWinAmountEvent.WinAmount, false));
                return true;
            }

            return base.HandleEvent(e);
        }

        protected override void OnStart()
        {
            // Subscribed before base start and removed in OnStop, so the flush runs only while the
            // component is started.
            StateMachine.BeginMakeRequest.ParamedEntering += FlushBalanceDelta;
            base.OnStart();
        }

        protected override void OnStop()
        {
            StateMachine.BeginMakeRequest.ParamedEntering -= FlushBalanceDelta;
            base.OnStop();
        }

        protected void FlushBalanceDelta(SpinResponseEx current, SpinResponseEx previous)
        {
            // A delta judged insignificant at a 0.01 tolerance is not processed, which filters out
            // rounding noise before the next request.
            if (!TypeExtensions.IsInsignificant(BalanceProvider.Balance.Delta, .01))
            {
                ProcessWinAmountEvent(new WinAmountEvent(BalanceProvider.Balance.Delta, false));
            }
        }

        protected override void AddBalance(double amount)
        {
            // When a subclass reports manual mode, base balance additions are dropped and only
            // manual or flushed amounts change the balance.
            if (ShouldManualSetWinAmount())
            {
                return;
            }

            base.AddBalance(amount);
        }

        protected virtual bool ShouldManualSetWinAmount()
        {
            // The default is false, so the base balance behaviour applies unless a subclass
            // overrides this.
            return false;
        }
    }
}
