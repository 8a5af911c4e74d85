/*
 * JSON-mapped static reel layout. GameConfig passes its spin frame rate into the anticipation and
 * spin configs.
 */
using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    public class StaticConfig
    {
        [JSONValue(Name = "reels", Type = JSONType.Array)]
        public int[][] reels;
        [JSONValue(Name = "spinFramerate", Type = JSONType.Int)]
        public int spinFramerate;
        [JSONValue(Name = "reelsHeight", Type = JSONType.Array)]
        public int[] reelsHeight;
    }
}
