// Namespaces of other versions that the component files of machines 296..341 import although nothing they use
// comes from them (no file of the first commit declares them; the types those files name stand elsewhere):
// declared so those imports stay valid.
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
    // Imported by BRITEVEX.Machines.Slots.Components.MultiEngine's MultiEngineIconRenderObjectComponent and
    // MultiEngineNInRowPopupComponent, which use no type of it.
}

// Imported by 004's SuperBonusPromotionActionSource, which uses no type of it.
namespace Evtero.Actions.SlotInterval
{
}
