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
