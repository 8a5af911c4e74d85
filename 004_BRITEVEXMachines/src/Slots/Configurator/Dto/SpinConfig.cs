using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    public class SpinConfig
    {
        [JSONValue(Name = "reels")]
        public int[][] reels;
        // the reel strips of each free-spin mode (by mode id) where a machine's modes spin their own strips; the key is
        // chosen: no file of the sources gives it
        [JSONValue(Name = "reelsByFreeSpinModeId")]
        public System.Collections.Generic.Dictionary<int, int[][]> reelsByFreeSpinModeId;
        [JSONValue(Name = "spinSpeed")]
        public int spinSpeed;
        // the spin speed of each free-spin mode (by mode id) where a machine's modes spin at their own speeds; the key is
        // chosen: no file of the sources gives it
        [JSONValue(Name = "spinSpeedById", Type = JSONType.Array)]
        public int[] spinSpeedById;
        [JSONValue(Name = "nextSpinDelay")]
        public int nextSpinDelay;
        [JSONValue(Name = "spinDuration")]
        public SpinDuration spinDuration;
        [JSONValue(Name = "directions", Type = JSONType.Array)]
        public int[] directions;
        [JSONValue(Name = "wins:linesBlink")]
        public int winsBlinks;
        [JSONValue(Name = "wins:blinkTime")]
        public int winsBlinksDuration;
        [JSONValue(Name = "useAnticipation")]
        public bool UseAntisipation;
        [JSONValue(Name = "superSymbolsReels", Type = JSONType.Array)]
        public int[] superSymbolsReels;
    }
}
