// Namespaces of other versions that the component files of machines 296..341 import although nothing they use
// comes from them (no file of the first commit declares them; the types those files name stand elsewhere):
// declared so those imports stay valid.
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
