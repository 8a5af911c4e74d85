/*
 * Holds jagged reel strip arrays and an array of start positions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.GameNRE.Model
{
    public class NreReelStripMessage
    {
        public int[][] reelStrip;
        public int[] startPositions;

    }
}
