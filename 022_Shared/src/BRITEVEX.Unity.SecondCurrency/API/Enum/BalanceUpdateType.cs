namespace BRITEVEX.SecondCurrency.API.Enum
{
    public enum BalanceUpdateType
    {
        Silent = 0,
        WithAnimation = 1,
    }
}
