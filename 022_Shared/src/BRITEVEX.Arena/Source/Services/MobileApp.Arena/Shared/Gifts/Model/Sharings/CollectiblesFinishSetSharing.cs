/*
 * Share payload for a completed collectibles set, holding its id, name and reward string, all
 * read-only after construction, and reporting the CollectiblesFinishSetSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class CollectiblesFinishSetSharing : SharingBase
    {
        public readonly int SetId;
        public readonly string SetName;
        public readonly string SetReward;

        public CollectiblesFinishSetSharing(int setId, string setName, string setReward)
        {
            SetId = setId;
            SetName = setName;
            SetReward = setReward;
        }

        public override SharingEvent Event => SharingEvent.CollectiblesFinishSetSharing;
    }
}
