namespace BRITEVEX.Shared.Deeplinking
{
    // value chosen: no file of the first commit gives it
    public enum DeeplinkTargetType
    {
        ExternalClick = 0,
    }
}
