/*
 * Close modes Completed 0, CompletedCancelled 1 and Cancelled 2, with aliases sharing 0 or 1 and
 * CustomOnly fixed at 3.
 */
namespace BRITEVEX.Shared.Payments.View
{
    public enum CloseModes
    {
        Completed,

        CompletedCancelled,

        Cancelled,

        // value chosen
        All = Completed,
        HideFirst = CompletedCancelled,
        CanCloseByTapBackground = CompletedCancelled,

        // value chosen
        DoNotNeedToShowGPACase = Completed,

        // value chosen
        CustomOnly = 3
    }
}
