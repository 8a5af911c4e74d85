namespace MinigameEngine.Model
{
}

namespace MinigameEngine.Graphics
{
}

namespace MinigameEngine.Graphics.Actions
{
}
