namespace BRITEVEX.RollingOffer.API
{
    public interface IRollingOfferViewConfigurator
    {
        /// <summary>
        /// Get configuration of fields by offer features
        /// Use this information to customize view i.e. if element should be hidden, locked or unlocked
        /// </summary>
        RollingOfferOptionViewType[] GetViewConfig();

        /// <summary>
        /// How many cards should be shown?
        /// </summary>
        int CardsQuantity { get; }
    }
}
