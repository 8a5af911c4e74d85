// Namespaces of the animation-actions library under its later name (SM.AnimationActions) that first-commit files
// import from other versions although nothing they use comes from them (the actions they call are Evtero's
// interval actions and 004's own): declared so those imports stay valid.
namespace SM.AnimationActions.Sprite
{
}

namespace SM.AnimationActions.Sounds
{
}

namespace SM.AnimationActions.Bezier
{
}

namespace SM.AnimationActions.Common.ReferenceSource
{
}
