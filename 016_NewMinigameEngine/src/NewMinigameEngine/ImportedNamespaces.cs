namespace NewMinigameEngine.Infra
{
}

namespace NewMinigameEngine.Logging
{
}

namespace NewMinigameEngine.Patterns
{
}

namespace NewMinigameEngine.Reels.Rotation
{
}

namespace NewMinigameEngine.Transformations
{
}

namespace NewMinigameEngine.Core.Orientation
{
}

namespace NewMinigameEngine.Util
{
}
