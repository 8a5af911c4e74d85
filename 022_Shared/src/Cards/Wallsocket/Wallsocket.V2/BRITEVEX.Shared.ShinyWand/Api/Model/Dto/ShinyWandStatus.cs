namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public enum ShinyWandStatus
    {
        Unknown = -1,
        AvailableForApply = 0,
        NoAvailableCards = 1,
        Completed = 2,

        // Other versions' names for a status whose wand can be applied (the receive flow's tutorial, the assets
        // caching): value chosen: no file of the sources gives it.
        Active = AvailableForApply,
        OK = AvailableForApply
    }
}
