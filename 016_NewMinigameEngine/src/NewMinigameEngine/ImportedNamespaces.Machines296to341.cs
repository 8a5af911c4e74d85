// Namespaces of other versions that the component files of machines 296..341 import although nothing they use
// comes from them (no file of the first commit declares them; the types those files name stand elsewhere):
// declared so those imports stay valid.
namespace NewMinigameEngine.UI.Controls
{
}

namespace NewMinigameEngine.MachineComponents
{
}

namespace NewMinigameEngine.Reel
{
}

namespace NewMinigameEngine.Widgets
{
}

namespace NewMinigameEngine.Processor
{
}
