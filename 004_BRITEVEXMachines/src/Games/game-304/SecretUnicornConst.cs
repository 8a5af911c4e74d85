/*
 * Shared constants: the initial respin reel, the sticky icon ids and the scatter icon id.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304 {
    class SecretUnicornConst {
        public const int InitRespinReel = 0;
        public readonly static int[] StickyIcons = {2, 3, 13, 14};
        public const int ScatterIcon = 0;
    }
}
