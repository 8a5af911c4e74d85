/*
 * Two values. Unavailable is 0, so unset fields default to it.
 */
namespace SM.HeroGameCore.Api.Model
{
    public enum HeroAvailability
    {
        Unavailable,
        Available
    }
}
