/*
 * Status codes for the wand feature. Active and OK are aliases of AvailableForApply, and
 * default(ShinyWandStatus) is 0, which is AvailableForApply rather than Unknown.
 */
namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public enum ShinyWandStatus
    {
        Unknown = -1,
        AvailableForApply = 0,
        NoAvailableCards = 1,
        Completed = 2,

        // value chosen
        Active = AvailableForApply,
        OK = AvailableForApply
    }
}
