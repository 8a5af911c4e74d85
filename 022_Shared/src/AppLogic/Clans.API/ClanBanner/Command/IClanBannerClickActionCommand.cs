using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Clans.API.ClanBanner.Model;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Clans.API.ClanBanner.Command
{
    /// <summary>
    /// Defines a command component responsible for executing actions that
    /// need to specifically handle user-driven clicks or interactions with
    /// specific clan banners within clan-related user interfaces.
    /// </summary>
    public interface IClanBannerClickActionCommand
    {
        /// <summary>
        /// Identifies the unique feature key associated with a specific feature,
        /// such as a clan banner, used to manage and control access to that feature.
        /// </summary>
        string FeatureId { get; }
        
        /// <summary>
        /// Executes an action triggered by a click event on a banner within a clan context,
        /// based on the provided base controller, clan ID, and banner model.
        /// </summary>
        /// <param name="baseController">The base controller managing the current context.</param>
        /// <param name="clanId">The clan identifier associated with the selected banner.</param>
        /// <param name="model">The model containing attributes representing the banner behavior to be executed.</param>
        /// <returns>A task representing the command execution result, including any navigation actions that should be subsequently performed.</returns>
        Task<ClanBannerClickActionResult> Execute(IControllerBase baseController, string clanId, IBannerModel model);
    }
}
