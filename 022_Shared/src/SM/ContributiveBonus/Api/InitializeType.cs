namespace SM.ContributiveBonus.Api
{
    // What the contributive bonus module answers when a machine asks it to set up its feature ("InitContributiveBonusFeature").
    public enum InitializeType
    {
        IncorrectConfiguration,
        FeatureBroken,
        CanStartWork,

        // the module set up and at work, as the machines' JackpotWinChanceTooltipComponent names it
        Activated = CanStartWork
    }
}
