// Namespaces of other versions that the machines' game components (machines 12..290) import although nothing
// they use comes from them (no file of the first commit declares them): declared so those imports stay valid.
namespace Evtero.Execution
{
}

namespace Evtero.GameConfigurations
{
}

namespace Evtero.Plugins
{
}

namespace Evtero.SDK
{
}

namespace Evtero.SceneV2.Managers
{
}

namespace Evtero.Execution.Actions
{
}

namespace Evtero.Scene.Ext
{
}

namespace Evtero.ComponentVisitor
{
}

namespace Evtero.Impl
{
}

namespace Evtero.Impl.Graphics
{
}

// Imported by ReelsActionDataBuilderComponent (004), which uses no type of it.
namespace Evtero.Components.Common.ReelActionsModule.ReelActionInfo
{
}

// The progressive states feature's data builder (ProgressiveStatesFeatureDataBuilderComponent) imports this one too.
namespace Evtero.Actions.Interval.Modifiers
{
}

// Imported by 004 machine components that take no type of them (other engine versions' names):
// Actions.Interval.Ease (ReelsJackpotDuringWinlinesForMultiReelAnimationCommandOld), Actions.AbstractsActions
// (ProgressivePromotionPanelComponent), Scene.Common.Audio (FreeFallRegularSpinAnimationComponent).
namespace Evtero.Actions.Interval.Ease
{
}

namespace Evtero.Actions.AbstractsActions
{
}

namespace Evtero.Scene.Common.Audio
{
}
