namespace BRITEVEX.Shared.Deeplinking
{
    // value chosen: no file of the sources gives it
    public enum DeeplinkTargetType
    {
        ExternalClick = 0,
    }
}
