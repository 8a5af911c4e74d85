namespace BRITEVEX.Shared.FormatNumber.Contract.Utils
{
    /// <summary>
    /// The number formatting extensions of another version's FormatNumber contract. DefaultBetSelectionPopupComponent
    /// imports them by <c>using static</c> and calls none of them (this version formats numbers with
    /// BRITEVEX.Shared's own formatters): the class stands so that import stays valid.
    /// </summary>
    public static class NumberExtentions
    {
    }
}
