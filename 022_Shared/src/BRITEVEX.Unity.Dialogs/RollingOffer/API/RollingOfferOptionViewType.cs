namespace BRITEVEX.RollingOffer.API
{
    public enum RollingOfferOptionViewType
    {
        /// <summary> Hidden or empty </summary>
        None,
        /// <summary> Available to claim, but locked and waiting </summary>
        Locked,
        /// <summary> Fully unlocked </summary>
        Active,
        /// <summary> Active and claimed </summary>
        Claimed,
    }
}
