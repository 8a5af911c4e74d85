// 022's CollectAllPopup imports these namespaces (another engine version's names) but uses none of their types;
// declared for its using directives.
namespace Evtero.Hardware
{
}

namespace Evtero.Transforms
{
}

namespace Evtero.Actions.Mutators
{
}

// 022's WebLoader (SYDENOR.Common.Network) imports this namespace (another engine version's network helpers) but uses
// none of its types (its HttpClientFactory is 019's); declared for the using directive.
namespace Evtero.Src.Network
{
}

// 022's MysteryGiftBoxView and VideoAdListItemView import these namespaces (another engine version's) but use none of
// their types; declared for their using directives.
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

// 022 files import these namespaces (other engine versions' names) and take no type of them: Video.Connections
// (AdaptiveVideoPlayer), and the prefab generator's imports in AceGameView_GEN (Types, Units, Renderers.Shaders,
// Renderers.Rasterizers). (Evtero.Resource, which DynamicSplashSceneProvider imports, stands as Resource.Package's parent.)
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
