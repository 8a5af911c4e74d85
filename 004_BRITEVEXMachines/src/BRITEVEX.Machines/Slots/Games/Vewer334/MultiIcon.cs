/*
 * Describes one icon index served by several numbered per-reel scene objects.
 */
namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MultiIcon
    {
        public int IconIndex;
        public string IconPattern;
        public int Count;
    }
}
