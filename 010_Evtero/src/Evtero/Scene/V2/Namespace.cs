namespace Evtero.Scene.V2.Animations
{
}

namespace Evtero.Scene.V2.Animations.UiTween
{
}
