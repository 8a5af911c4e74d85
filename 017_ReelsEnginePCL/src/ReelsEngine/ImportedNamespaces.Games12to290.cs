namespace ReelsEngine.Actions
{
}

namespace ReelsEngine.Common.Animation
{
}

namespace ReelsEngine.CommonGame.ReelRenderObjects
{
}


namespace ReelsEngine.GameStateMachine
{
}

namespace ReelsEngine.Regular.API
{
}

namespace ReelsEngine.RoboSlots.API
{
}

namespace ReelsEngine.Sounds
{
}

namespace ReelsEngine.GameStateMachine.Plans
{
}

namespace ReelsEngine.Regular.API.Model
{
}

namespace ReelsEngine.RoboSlots.API.Model
{
}

namespace ReelsEngine.ReelsSceneObjects.AnimationStates.Lines
{
}

namespace ReelsEngine.BaseGame.Reel
{
}
