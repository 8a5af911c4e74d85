namespace BRITEVEX.UserBonuses.API.Model
{
    /// <summary>The bonus server operation whose answer carries a bonus's own data (its bonus info).</summary>
    public enum Operation
    {
        Receive,
        GiveUpBonus,
        TryUseBonus,
        Claim,
        Change
    }
}
