/*
 * Only the exact string "GOLDEN" maps to Golden; any other value, including null or "golden",
 * yields Regular.
 */
namespace BRITEVEX.StampCards.Api
{
    public class StampTypeParser
    {
        public static StampType Parse(string type)
        {
            return type == "GOLDEN" ? StampType.Golden : StampType.Regular;
        }
    }
}
