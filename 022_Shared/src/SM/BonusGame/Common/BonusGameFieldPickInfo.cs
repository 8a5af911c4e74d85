namespace SM.BonusGame.Common
{
    // One game field a pick bonus awarded: its progressive feature id, the spins it runs and its golden icons.
    public class BonusGameFieldPickInfo
    {
        public int Id;
        public int Spins;
        public int[] GoldenIcons;
    }
}
