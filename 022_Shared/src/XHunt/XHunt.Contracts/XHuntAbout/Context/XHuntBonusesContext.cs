/*
 * Bundles user bonuses with a cancellation token that defaults to CancellationToken.None, which
 * never cancels.
 */
using System.Collections.Generic;
using System.Threading;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.XHunt.Api.Context
{
    public class XHuntBonusesContext : IXHuntBonusesContext
    {
        public IEnumerable<UserBonus> UserBonuses { get; }
        public CancellationToken Token { get; }


        public XHuntBonusesContext(IEnumerable<UserBonus> userBonuses, CancellationToken token = default(CancellationToken))
        {
            UserBonuses = userBonuses;
            Token = token;
        }
    }
}
