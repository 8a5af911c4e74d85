// Namespaces of other versions that the machines' game components (machines 12..290) import although nothing
// they use comes from them (no file of the first commit declares them): declared so those imports stay valid.
namespace MinigameEngine.Model
{
}

namespace MinigameEngine.Graphics
{
}

namespace MinigameEngine.Graphics.Actions
{
}
