/*
 * Describes a symbol by its id and the cells it spans in height and width.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public class MultiCellsSymbol
    {
        public int Id;
        public int Height;
        public int Width;
    }
}
