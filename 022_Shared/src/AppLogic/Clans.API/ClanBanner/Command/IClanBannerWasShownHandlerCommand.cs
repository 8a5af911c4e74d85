using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Clans.API.ClanBanner.Command
{
    /// <summary>
    /// Defines a command component that handles the display logic for banners within a clan-related feature.
    /// </summary>
    public interface IClanBannerWasShownHandlerCommand
    {
        /// <summary>
        /// An identifier representing the specific feature or attribute associated with a clan banner destination.
        /// </summary>
        string FeatureId { get; }
        
        /// <summary>
        /// Handles the logic when a banner is displayed on the screen, considering both the current and next banners.
        /// </summary>
        /// <param name="currentBannerModel">The model representing the current banner being displayed.</param>
        /// <param name="nextBannerModel">The model representing the next banner to be displayed.</param>
        void Execute(IBannerModel currentBannerModel, IBannerModel nextBannerModel);
    }
}
