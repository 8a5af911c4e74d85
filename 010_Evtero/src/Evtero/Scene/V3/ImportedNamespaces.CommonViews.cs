namespace Evtero.Renderers.Aspects
{
}

namespace Evtero.Content.Serialization
{
}

namespace Evtero.Scene.V3.Blending
{
}

namespace Evtero.Scene.V3.CameraNodes
{
}

namespace Evtero.Scene.V3.Constraints.Impl
{
}

namespace Evtero.Scene.V3.Effects.Blending
{
}

namespace Evtero.Scene.V3.Monitoring.Impl
{
}

namespace Evtero.Scene.V3.Observers
{
}

namespace Evtero.Scene.V3.PointerTrackers.Impl
{
}

namespace Evtero.Scene.V3.RectangleShapes
{
}

namespace Evtero.Scene.V3.Renderers
{
}

namespace Evtero.Scene.V3.Sizers
{
}

namespace Evtero.Scene.V3.Text.Editor.Impl
{
}
