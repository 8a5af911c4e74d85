/*
 * Immutable reel and line pair naming one cell; GetReel and GetLine return the public field
 * values.
 */
namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    public struct LineCell
    {
        public readonly int Reel;
        public readonly int Line;

        public LineCell(int reel, int line)
        {
            Reel = reel;
            Line = line;
        }

        public int GetReel()
        {
            return Reel;
        }

        public int GetLine()
        {
            return Line;
        }
    }
}
