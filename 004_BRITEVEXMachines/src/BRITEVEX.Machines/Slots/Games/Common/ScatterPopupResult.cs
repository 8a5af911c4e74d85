/*
 * Value-type result of a scatter popup: the result type, a feature count and a free spin mode id.
 * Its default value has Type Error and both counts at 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    public struct ScatterPopupResult
    {
        public ScatterPopupResultType Type;
        public int FeaturesCount;
        public int FreespinModeId;
    }
}
