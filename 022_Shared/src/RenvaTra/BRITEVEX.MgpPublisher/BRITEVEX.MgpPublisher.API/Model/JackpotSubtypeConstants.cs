/*
 * The stored string differs from the field name, so comparisons must use the value.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public static class JackpotSubtypeConstants
    {
        public const string TrillionaireFeature = "TrillionaireFactory";
    }
}
