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
