namespace Evtero.Scene.V3.Extensions
{
}

namespace Evtero.Scene.V3.Effects
{
}

namespace Evtero.Scene.V3.Semantics.Controller
{
}

namespace Evtero.Scene.V3.StringStateMachine
{
}

namespace Evtero.Interfaces
{
}

namespace Evtero.Scene.Components
{
}

namespace Evtero.Scene.V3.Widgets.Layout.Controls
{
}

namespace Evtero.Scene.V3.Nodes3D
{
}

namespace Evtero.Scene.V3.Nodes
{
}

namespace Evtero.Containers
{
}

namespace Evtero.Scene.V3.Providers
{
}

namespace Evtero.Scene.V3.ScriptObjects
{
}

namespace Evtero.Scene.V3.VideoObject
{
}

namespace Evtero.Scene.V3.Behaviors
{
}

namespace Evtero.Scene.V3.Bindings
{
}

namespace Evtero.Scene.V3.Controllers
{
}
