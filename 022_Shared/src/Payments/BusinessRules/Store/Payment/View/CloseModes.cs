namespace BRITEVEX.Shared.Payments.View
{
    public enum CloseModes
    {
        Completed,

        CompletedCancelled,

        Cancelled
    }
}
