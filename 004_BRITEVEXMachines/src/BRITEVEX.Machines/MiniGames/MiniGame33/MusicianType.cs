/*
 * Names four musician slots as byte values 0 to 3, usable directly as zero-based indexes.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public enum MusicianType : byte
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3
    }
}
