namespace SM.ContributiveBonus.Api
{
    // What the contributive bonus module answers when a machine asks it to set up its feature ("InitContributiveBonusFeature").
    public enum InitializeType
    {
        IncorrectConfiguration,
        FeatureBroken,
        CanStartWork
    }
}
