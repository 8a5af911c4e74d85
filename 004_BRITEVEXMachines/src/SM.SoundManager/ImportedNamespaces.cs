namespace SM.SoundManager.Core
{
}

namespace SM.SoundManager.Core.Projects
{
}

namespace SM.SoundManager.Core.Model
{
}

namespace SM.Sound.Projects.Core
{
}
