namespace Evtero.Animation.Infra
{
}

namespace Evtero.Arithmetics
{
}

namespace Evtero.Log
{
}

namespace Evtero.SceneV2.Controls
{
}

namespace Evtero.SceneV2.DataBinding.Helpers
{
}

namespace Evtero.SceneV2.Enums
{
}

namespace Evtero.SceneV2.Structure
{
}

namespace Evtero.Scheduling.MonoGameAbstraction
{
}

namespace Evtero.Sound
{
}

namespace Evtero.Storyboard
{
}

namespace Evtero.Translate
{
}

namespace Evtero.Stateful
{
}

namespace Evtero.UnityEditor.Ext
{
}

namespace Evtero.Graphics.Content
{
}

namespace Evtero.Actions.SlotInterval
{
}
