/*
 * Gives free-spin respins their own reels_respin sound. When background sound is restored while
 * the current response still has respins, that sound is started instead. When the last reel is
 * checked during a respin or right after one, the background sound is ended and the respin sound
 * fades out.
 */
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnFreeReSpinsSoundComponent : FreeSpinsLowSoundOnWinComponent
    {
        private SceneObject _respinSound;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _respinSound = GameEnvironment.Sounds.FindById<SceneObject>((Evtero.FastString)"reels_respin");
        }

        protected override void RestoreBgSound(int obj)
        {
            // Only obj 0 with respins still pending starts the respin sound; any other value falls
            // through to base behaviour.
            if (obj == 0 && StateMachine.MakeRequest.CurrentResponse.RespinCount > 0)
            {
                _respinSound.PostStateMachineEvent((Evtero.FastString)"sound");
            }
            else
            {
                base.RestoreBgSound(obj);
            }
        }

        protected override void CheckForWin(int obj)
        {
            // ReelCount - 1 is the last reel index, for example 4 with five reels; checking
            // PreviousResponse also covers the spin that ended the respins, where the current
            // count is already 0.
            if (obj == GameEnvironment.ReelEngine.ReelConfig.ReelCount - 1 && (StateMachine.MakeRequest.CurrentResponse.RespinCount > 0 || (StateMachine.MakeRequest.PreviousResponse != null && StateMachine.MakeRequest.PreviousResponse.RespinCount > 0)))
            {
                EndBgSound();
                _respinSound.PostStateMachineEvent((Evtero.FastString)"fade_out");
            }
            else
            {
                base.CheckForWin(obj);
            }
        }
    }
}
