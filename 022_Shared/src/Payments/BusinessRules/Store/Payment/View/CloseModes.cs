namespace BRITEVEX.Shared.Payments.View
{
    public enum CloseModes
    {
        Completed,

        CompletedCancelled,

        Cancelled,

        // The top panel's purchase recovery: both buttons complete (All), or the close button cancels so only the first
        // button starts the bought bonus (HideFirst). value chosen: no file of the sources gives it
        All = Completed,
        HideFirst = CompletedCancelled,

        // The bonus controller's restored mega bonus: the button plays it, closing the popup leaves it for later.
        CanCloseByTapBackground = CompletedCancelled,

        // The service popup's popup tester (AllPopupsTest) shows its purchase successes so: both buttons complete.
        // value chosen: no file of the sources gives it
        DoNotNeedToShowGPACase = Completed,

        // The bonus purchase recovery's confirmation (V3 PaymentResultPopup): no close button, only the popup's own
        // button completes it. value chosen: no file of the sources gives it
        CustomOnly = 3
    }
}
