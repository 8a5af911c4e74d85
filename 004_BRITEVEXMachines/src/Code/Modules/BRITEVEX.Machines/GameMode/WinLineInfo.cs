/*
 * Immutable result of a payline scan: the winning icon id and its run length.
 */
namespace BRITEVEX.Machines.GameMode
{
    public class WinLineInfo
    {
        public readonly int IconId;
        public readonly int Count;

        public WinLineInfo(int iconId, int count)
        {
            IconId = iconId;
            Count = count;
        }
    }
}
