/*
 * Outcomes of opening a profile; Unknown at 0 is the default.
 */
namespace BRITEVEX.Profile.API.Events.Params
{
    public enum ProfileOpeningResult
    {
        Unknown,
        Open,
        NotOpen,
        Closed,
        Error
    }
}
