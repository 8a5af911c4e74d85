namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>
    /// What a hat hides; its number picks the item's "win_{n}"/"dim_{n}"/"static_{n}" state.
    /// A dollar coin shows its amount ('value' is that kind under the hat items' name).
    /// </summary>
    public enum BonusGameCoinType
    {
        Dollar = 0,
        value = Dollar,
        Multiplier = 1,
        Coin = 2
    }
}
