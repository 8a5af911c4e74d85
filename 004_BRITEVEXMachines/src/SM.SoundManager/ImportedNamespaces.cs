// Namespaces of the sound-manager library (SM.SoundManager, SM.Sound) that first-commit popup components import
// from other versions although nothing they use comes from them (no file of the first commit holds a type of
// theirs, and the importing files name no sound type): declared so those imports stay valid.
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
