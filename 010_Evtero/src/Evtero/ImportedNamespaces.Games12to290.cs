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

namespace Evtero.Components.Common.ReelActionsModule.ReelActionInfo
{
}

namespace Evtero.Actions.Interval.Modifiers
{
}

namespace Evtero.Actions.Interval.Ease
{
}

namespace Evtero.Actions.AbstractsActions
{
}

namespace Evtero.Scene.Common.Audio
{
}
