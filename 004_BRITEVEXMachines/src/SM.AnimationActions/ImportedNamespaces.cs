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
