namespace ReelsEngine.BaseGame.BaseStateMachine.Reelspin
{
}

namespace ReelsEngine.BaseGame.Components.Interfaces
{
}

namespace ReelsEngine.BaseGame.Fsm.Events
{
}

namespace ReelsEngine.BaseGame.Spin
{
}

namespace ReelsEngine.BaseGame.WinCalculation.PaytableBased
{
}

namespace ReelsEngine.Info.FreeSpins
{
}

namespace ReelsEngine.NotificationsTimeline.Extensions
{
}

namespace ReelsEngine.PCL.GameLogic
{
}

namespace ReelsEngine.ReelNet.Model
{
}

namespace ReelsEngine.StateMachine
{
}
