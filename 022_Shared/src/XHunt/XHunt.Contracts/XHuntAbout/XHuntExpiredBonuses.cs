/*
 * Wraps a sequence of expired user bonus entries, each with its bonus, image URL and SKU text.
 */
using System.Collections.Generic;

namespace BRITEVEX.XHunt.Api.Model
{
    public class XHuntExpiredBonuses
    {
        public IEnumerable<XHuntUserBonusInfo> ExpiredBonuses { get; }

        public XHuntExpiredBonuses(IEnumerable<XHuntUserBonusInfo> expiredBonuses)
        {
            ExpiredBonuses = expiredBonuses;
        }
    }
}
