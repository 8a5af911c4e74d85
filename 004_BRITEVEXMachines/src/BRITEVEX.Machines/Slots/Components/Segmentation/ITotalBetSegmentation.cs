/*
 * For a feature name, classifies the current bet against that feature's segment and returns the
 * segment value as a double.
 */
namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
    public interface ITotalBetSegmentation
    {
        SegmentationTotalBetChangedState GetSegmentStateByCurrentBet(string featureName);
        double GetSegmentByFeatureName(string featureName);
    }
}
