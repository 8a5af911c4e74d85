/*
 * Wild icon quantity, wild ids and wild draws per card.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreWildIconInfo
    {
        public int wildIconQuantity;
        public int[] wildIds;
        public int[] wildDrawsPerCard;
    }
}
