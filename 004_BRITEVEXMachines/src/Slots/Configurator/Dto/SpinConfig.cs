/*
 * JSON-mapped settings for one kind of spin, wrapped by the SpinConfig class in the config
 * namespace, which scales the speeds by frame rate and height resolution.
 */
using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    public class SpinConfig
    {
        [JSONValue(Name = "reels")]
        public int[][] reels;
        // value chosen
        [JSONValue(Name = "reelsByFreeSpinModeId")]
        public System.Collections.Generic.Dictionary<int, int[][]> reelsByFreeSpinModeId;
        /// <summary>
        /// This is the raw speed; the wrapper multiplies it by frame rate and height resolution,
        /// then divides by 640.
        /// </summary>
        [JSONValue(Name = "spinSpeed")]
        public int spinSpeed;
        // value chosen
        [JSONValue(Name = "spinSpeedById", Type = JSONType.Array)]
        public int[] spinSpeedById;
        [JSONValue(Name = "nextSpinDelay")]
        public int nextSpinDelay;
        [JSONValue(Name = "spinDuration")]
        public SpinDuration spinDuration;
        [JSONValue(Name = "directions", Type = JSONType.Array)]
        public int[] directions;
        /// <summary>
        /// This is the blink count; the wrapper exposes one less than this value, but never less
        /// than 1.
        /// </summary>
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
