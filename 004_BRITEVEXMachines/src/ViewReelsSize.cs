namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public class ViewReelsSize
    {
        public int Height;
        public int Width;
    }
}
