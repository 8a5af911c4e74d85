/*
 * Inputs for a bonuses request: the user's bonuses and a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.XHunt.Api.Context
{
    public interface IXHuntBonusesContext
    {
        IEnumerable<UserBonus> UserBonuses { get; }

        CancellationToken Token { get; }
    }
}
