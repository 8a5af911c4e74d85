namespace BRITEVEX.Shared.Deeplinking
{
    // How a deep link reached the app, as ParamsMapperBase.Map records it in the link's tracking params.
    // ExternalClick: a link clicked outside the app (a social network's deferred app link).
    // Value chosen: no file of the first commit gives it.
    public enum DeeplinkTargetType
    {
        ExternalClick = 0,
    }
}
