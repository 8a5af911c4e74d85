/*
 * Win kinds for this minigame, numbered from 0 for no win.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    public enum WinTypes
    {
        NoAnything = 0,
        GoldenBrick = 1,
        HookBeat = 2,
        PeterBeat = 3,
        Pixy = 4
    }
}
