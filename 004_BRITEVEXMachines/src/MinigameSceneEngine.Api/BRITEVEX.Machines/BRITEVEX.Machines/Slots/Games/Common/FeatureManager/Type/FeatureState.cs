/*
 * Two feature states; Idle is zero, so it is the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type
{
    public enum FeatureState
    {
        Idle, 
        Ran
    }
}
