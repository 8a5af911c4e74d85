namespace SM.HeroGameCore.Api.Model
{
    // Whether the user may play a hero game now.
    public enum HeroAvailability
    {
        Unavailable,
        Available
    }
}
