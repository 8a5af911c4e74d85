namespace Evtero.Hardware
{
}

namespace Evtero.Transforms
{
}

namespace Evtero.Actions.Mutators
{
}

namespace Evtero.Src.Network
{
}

namespace Evtero.Drawing
{
}

namespace Evtero.Attributes
{
}

namespace Evtero.Starling.GUI.Engine
{
}

namespace Evtero.API.Vector
{
}

namespace Evtero.Content.Paths
{
}

namespace Evtero.Scene.Common
{
}

namespace Evtero.Video.Connections
{
}

namespace Evtero.Types
{
}

namespace Evtero.Units
{
}

namespace Evtero.Renderers.Shaders
{
}

namespace Evtero.Renderers.Rasterizers
{
}
