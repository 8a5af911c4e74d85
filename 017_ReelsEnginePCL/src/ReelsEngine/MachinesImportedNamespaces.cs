// Namespaces of another version of the reels engine that the machines' game files (Game318's actions, the FreeFall
// SlotExplodeAction) import although nothing they use comes from them (no file of the first commit declares them):
// declared so those imports stay valid.
namespace ReelsEngine.Views.Actions
{
}

namespace ReelsEngine.Control.IconActions
{
}
