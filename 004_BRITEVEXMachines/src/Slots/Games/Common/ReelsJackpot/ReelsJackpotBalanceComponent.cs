/*
 * Makes the base balance update conditional on the reels jackpot state. Every event refreshes the
 * feature DTO, and AddBalance runs the base update through a conditional command driven by whether
 * the "Reels Jackpot" info reports a collected jackpot.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.SlotEventDispatcher;
using Core.Controllers.Infra.Events;
using Seahawk.SDK.Resource;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    public class ReelsJackpotBalanceComponent : BalanceComponent
    {
        protected FeaturesEventDto FeaturesEventDto;

        public ReelsJackpotBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory)
            : base(userInfoService, balanceProvider, betManager, commandFactory)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The previous DTO is passed in with the event, and the result replaces the field
            // before the base handler sees the event.
            FeaturesEventDto =
                new GetFeatureDtoFromEventCommand(e, FeaturesEventDto).GetCommandResult<FeaturesEventDto>();

            return base.HandleEvent(e);
        }

        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            IBaseCommand collectedJpCommand = new CheckIfCollectedJackpotExistsCommand(
                FeaturesEventDto.GetFeatureBuilderInfo("Reels Jackpot"));

            // The second argument is null and the third wraps base.AddBalance with both responses
            // captured. ConditionalRunActionCommand decides which one runs, from the jackpot
            // check.
            IBaseCommand balanceCommand = new ConditionalRunActionCommand(
                collectedJpCommand,
                null,
                () => { base.AddBalance(current, previous); });

            balanceCommand.Execute();
        }
    }
}
