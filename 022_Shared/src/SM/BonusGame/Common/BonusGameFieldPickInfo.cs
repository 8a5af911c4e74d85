/*
 * Mutable fields with no checks; GoldenIcons is null until assigned.
 */
namespace SM.BonusGame.Common
{
    public class BonusGameFieldPickInfo
    {
        public int Id;
        public int Spins;
        public int[] GoldenIcons;
    }
}
