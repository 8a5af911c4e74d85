/*
 * Share payload carrying only a star dice bonus amount; its event is reported as
 * SharingEvent.Undefined.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class StarDiceBonusSharing : SharingBase
    {
        public readonly double Amount;

        public StarDiceBonusSharing(double amount)
        {
            Amount = amount;
        }

        public override SharingEvent Event => SharingEvent.Undefined;
    }
}
