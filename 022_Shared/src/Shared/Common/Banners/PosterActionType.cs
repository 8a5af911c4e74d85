namespace BRITEVEX.Shared.BannerInLobby.Model
{
    public enum PosterActionType
    {
        OpenPaymentPage = 0, 
        
        LaunchGame = 1,
        
        OpenMarketplace = 2,
        // ArenaController's names: the store, and the marketplace's update page.
        OpenStore = OpenPaymentPage,
        Update = OpenMarketplace,
    }
}
