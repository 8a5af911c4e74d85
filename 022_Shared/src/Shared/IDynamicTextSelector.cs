/*
 * Maps a numeric value to a text string.
 */
namespace BRITEVEX.FeatureMachineCommon.Common.Utils {
    public interface IDynamicTextSelector {
        string Resolve(double value);
    }
}
