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
