// The newer lobby's LobbyBannersController imports these from another version (Evtero's scene animations, a tween
// library); nothing it names comes from them: declared so those imports stay valid.
namespace Evtero.Scene.V2.Animations
{
}

namespace Evtero.Scene.V2.Animations.UiTween
{
}
