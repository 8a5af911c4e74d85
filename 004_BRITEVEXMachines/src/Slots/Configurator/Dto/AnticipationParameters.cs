/*
 * JSON-mapped holder for anticipation settings, filled by the Evtero JSON reader and turned into
 * engine values by AnticipationConfig.
 */
using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    public class AnticipationParameters
    {
        [JSONValue(Name = "anticipationIcons", Type = JSONType.Array)]
        public int[] icons;
        [JSONValue(Name = "anticipationReels", Type = JSONType.Array)]
        public int[][] reels;
        [JSONValue(Name = "spinSpeed")]
        public int spinSpeed;
        /// <summary>
        /// This may hold one entry per anticipation icon. Otherwise AnticipationConfig reuses its
        /// first entry for every icon, so in that case it must not be empty.
        /// </summary>
        [JSONValue(Name = "anticipationMinIconsForWin", Type = JSONType.Array)]
        public int[] anticipationMinIconsForWin;
        [JSONValue(Name = "continueDurationAnticipating")]
        public int continueDurationAnticipating;
        [JSONValue(Name = "continueDurationNotAnticipating")]
        public int continueDurationNotAnticipating;
        [JSONValue(Name = "additionalAnticipationIcons", Type = JSONType.Array)]
        public int[][] additionalIcons;
    }
}
