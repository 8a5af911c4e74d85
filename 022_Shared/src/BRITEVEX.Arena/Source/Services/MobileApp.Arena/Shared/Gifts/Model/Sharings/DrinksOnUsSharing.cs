/*
 * Share payload with no data that reports the DrinksOnUsSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class DrinksOnUsSharing : SharingBase
    {
        public override SharingEvent Event => SharingEvent.DrinksOnUsSharing;
    }
}
