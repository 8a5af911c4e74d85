/*
 * Three states. Activated is an alias with the same value as CanStartWork, so the two compare
 * equal.
 */
namespace SM.ContributiveBonus.Api
{
    public enum InitializeType
    {
        IncorrectConfiguration,
        FeatureBroken,
        CanStartWork,

        Activated = CanStartWork
    }
}
