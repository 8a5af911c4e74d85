/*
 * Plays a respin sound while respin results are in play and, during free spins or autospins, ends
 * the background sound for it. The respin sound is switched on when a request is made or a stop is
 * entered for a respin response. It is switched off only when a stop is exited for a non-respin
 * response, so back-to-back respins keep it running.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Domains;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.States;
using BRITEVEX.Machines.Utils;
using SyncPclStorage;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    internal class SecretUnicornFreeSpinsSoundComponent : FreeSpinsSoundWithStatesComponent
    {
        private const string RespinSoundName = "reels_respin";

        /// <summary>
        /// State machine events posted to the respin sound scene object to start and stop it.
        /// </summary>
        private const string OnState = "sound";
        private const string OffState = "stop_sound";


        private SceneObject _respinSound;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Looked up once by id in the root scene; both handlers post to it.
            _respinSound = GameEnvironment.RootScene.FindById<SceneObject>(RespinSoundName);

            StateMachine.MakeRequest.ParamedEntering += EnableRespinSound;

            StateMachine.Stop.ParamedEntered += EnableRespinSound;
            StateMachine.Stop.ParamedExited += DisableRespinSound;
        }

        private void EnableRespinSound(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!RespinUtils.IsRespin(current))
            {
                return;
            }

            _respinSound.PostStateMachineEvent(OnState);

            // The background sound is stopped here and restarted in DisableRespinSound only in
            // free spins or autospins; otherwise it is left alone.
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                EndBgSound();
            }
        }

        private void DisableRespinSound(SpinResponseEx current, SpinResponseEx previous)
        {
            if (RespinUtils.IsRespin(current))
            {
                return;
            }

            _respinSound.PostStateMachineEvent(OffState);

            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                StartBgSound();
            }
        }
    }
}
