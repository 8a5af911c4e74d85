/*
 * Two bet-feature modes with fixed values: All is 0, Available is 1.
 */
namespace BRITEVEX.Machines
{
    public enum BetsFeaturesMode
    {
        All = 0,
        Available = 1
    }
}
