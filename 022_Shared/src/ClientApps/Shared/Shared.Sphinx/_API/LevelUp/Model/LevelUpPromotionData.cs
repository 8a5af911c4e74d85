/*
 * Mutable promotion data; Label defaults to an empty string, not null.
 */
namespace BRITEVEX.LevelUp.API.Model
{
    public class LevelUpPromotionData
    {
        public string Label = string.Empty;
        public bool IsGolden;
        public double Multiplier;
    }
}
