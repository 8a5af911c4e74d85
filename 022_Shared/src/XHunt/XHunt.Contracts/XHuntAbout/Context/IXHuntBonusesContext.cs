using System.Collections.Generic;
using System.Threading;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.XHunt.Api.Context
{
    // The player's bonuses an X-Hunt request works on, and the token that stops it.
    public interface IXHuntBonusesContext
    {
        IEnumerable<UserBonus> UserBonuses { get; }

        CancellationToken Token { get; }
    }
}
