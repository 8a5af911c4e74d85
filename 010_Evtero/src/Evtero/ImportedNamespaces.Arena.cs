namespace Evtero.Scene.V3.AnimatedBitmap
{
}

namespace Evtero.FontProviders
{
}

namespace Evtero.Materials
{
}

namespace Evtero.Renderers.Buffers
{
}

namespace Evtero.Renderers.Layouts
{
}

namespace Evtero.Scene.V3.Data
{
}

namespace Evtero.Compression
{
}

namespace Evtero.Periphery
{
}

namespace Evtero.Shared
{
}

namespace Evtero.Core.Lifetime.Attributes.Scene
{
}

namespace Evtero.Scene.Extensions
{
}

namespace Evtero.Scene.Controls.StateStores
{
}
