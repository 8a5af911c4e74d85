/*
 * Exposes the current and previous spin responses of a generic response holder through
 * IResponseHolder. Both properties read through on every access, so they reflect the holder's
 * latest values.
 */
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ResponseHolder : IResponseHolder
    {
        private readonly ResponseHolder<SpinResponseEx> _responseHolder;

        public ResponseHolder(ResponseHolder<SpinResponseEx> responseHolder)
        {
            _responseHolder = responseHolder;
        }

        public SpinResponseEx CurrentResponse => _responseHolder.CurrentResponse;

        public SpinResponseEx PreviousResponse => _responseHolder.PreviousResponse;
    }
}
