/*
 * Icon overlay that refreshes from a game icon view model and can be reset.
 */
using Evtero.Scene.V3;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Overlay
{
    public interface IGameIconOverlay: IIconOverlay
    {
        void Update(GameIconViewModel viewModel);
        void Reset();
    }
}
