namespace MinigameEngine.Managers
{
}

namespace MinigameEngine.Core.Interface
{
}

namespace MinigameEngine.Infrastructure.MainObjects
{
}
