// Namespaces of other versions that the machines' game components (machines 12..290) import although nothing
// they use comes from them (no file of the first commit declares them): declared so those imports stay valid.
namespace NewMinigameEngine.Subgames
{
}

namespace NewMinigameEngine.Subgames.Network
{
}

namespace NewMinigameEngine.Subgames.Network.SpinController
{
}

namespace NewMinigameEngine.Subgames.Network.SpinController.IN
{
}
