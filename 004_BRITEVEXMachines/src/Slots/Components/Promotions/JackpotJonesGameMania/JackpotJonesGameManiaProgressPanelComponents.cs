/*
 * Extends the progress panel balance component so that any reel containing icon 23 also counts as
 * a single-icon trigger, on top of whatever the base check accepts. Icon 23 is the same index that
 * the Jackpot Jones promo initialize component injects into the spinning reels.
 */
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using Core.Controllers.Infra.Commands;
using Core.Controllers.Infra.Events;
using System.Collections.Generic;
using ReelsEngine.Components;
using ReelsEngine.Controllers.Commands;
using ReelsEngine.Controllers.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.Promotions.JackpotJonesGameMania
{
    internal class JackpotJonesPromoBalanceComponent : ProgressPaneldBalanceComponent
    {
        public JackpotJonesPromoBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory)
            : base(userInfoService, balanceProvider, betManager, commandFactory)
        { }

        override protected bool IsTriggerSingleIconOnReel(List<int> reel)
        {
            // The base check runs first, and the OR means this override can only widen the set of
            // triggering reels, never narrow it.
            return base.IsTriggerSingleIconOnReel(reel) || reel.Contains(23);
        }
    }
}
