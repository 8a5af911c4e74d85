/*
 * Loading screen with a show call, its scene node and a write-only animation type.
 */
namespace BRITEVEX.Arena.Login.UI
{
    using Evtero.Scene.V3;

    public interface ILoadingScreen
    {
        void Show();

        ContainerNode Node { get; }

        LoadingScreenAnimationType ScreenAnimationType { set; }
    }
}
