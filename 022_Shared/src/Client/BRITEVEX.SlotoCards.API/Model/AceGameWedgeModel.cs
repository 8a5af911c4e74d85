/*
 * Immutable wedge of an ace mini-game preview, pairing a wedge id with an icon URL.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceGameWedgeModel
    {
        /// <summary>
        /// The sentinel uses id -1 and an empty URL.
        /// </summary>
        public static readonly AceGameWedgeModel Empty = new AceGameWedgeModel(-1, string.Empty);
        
        public readonly int WedgeId;

        public readonly string IconUrl;

        public AceGameWedgeModel(int wedgeId, string iconUrl)
        {
            WedgeId = wedgeId;
            IconUrl = iconUrl;
        }
    }
}
