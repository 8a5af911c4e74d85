/*
 * Integer codes for random surprise features: 0 is none, and 1 to 6 each name one kind; as plain
 * ints they compare directly with raw numeric fields.
 */
namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public static class RandomFeatureSurpriseTypes
    {
        public const int None = 0;
        public const int MiniGame = 1;
        public const int BonusGame = 2;
        public const int FreeSpins = 3;
        public const int Coins = 4;
        public const int RandomWild = 5;
        public const int RandomMultiplier = 6;
    }
}
