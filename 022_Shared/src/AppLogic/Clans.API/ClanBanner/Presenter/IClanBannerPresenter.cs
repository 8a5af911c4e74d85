using Evtero.Scene.V3;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Clans.API.ClanBanner.Presenter
{
    public interface IClanBannerPresenter
    {
        /// <summary>
        /// Represents a unique identifier for each type of clan banner presentation,
        /// used to distinguish between different banners representing various attributes
        /// like games, tournaments, and other clan-related branded features.
        /// </summary>
        string FeatureId { get; }
        
        /// <summary>
        /// Defines the order in which a banner is presented relative to others in a certain context.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Represents the banner's main content, typically displayed in the user interface to promote a clan-related event or question.
        /// </summary>
        AbstractNode Content { get; }
        
        /// <summary>
        /// Holds the model of banner.
        /// </summary>
        IBannerModel DataModel { get; }
        
        /// <summary>
        /// Specifies the duration in milliseconds for which the banner will be displayed
        /// on the user interface before transitioning to the next content.
        /// </summary>
        float DisplayingTimeMs { get; }
    }
}
