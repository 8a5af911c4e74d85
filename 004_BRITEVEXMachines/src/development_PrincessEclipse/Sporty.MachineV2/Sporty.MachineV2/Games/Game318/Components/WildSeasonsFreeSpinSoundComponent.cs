/*
 * Keeps one of four looping background sounds, reels_free_spin_0 to reels_free_spin_3, in step
 * with free spins and autospins by posting state events to the matching scene object. CurrentSound
 * picks the object. It starts from the start response's last scatter choice and is reset to 0 for
 * gift free spins and autospins. A hold action wraps starting and ending the sound: each mode
 * start holds it, and each mode stop releases it. Reel events then lower the sound on wins,
 * restart it when the reels accelerate, and stop all four sounds when no free spins remain outside
 * autospins.
 */
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsFreeSpinSoundComponent : SlotComponentBase
    {
        private const string FreeSpinSoundTemplate = "reels_free_spin_{0}";
        private const string StopSoundStateName = "stop_sound";
        private const int SoundsCount = 4;

        private List<SceneObject> _soundObjects;
        private HoldAction _soundHoldAction;

        /// <summary>
        /// This is an index into _soundObjects, so it must stay between 0 and 3, including when it
        /// is set from outside.
        /// </summary>
        public int CurrentSound { private get; set; }

        protected override void OnInitialize()
        {
            CurrentSound = StartGameResponse.LastScatterChoose;
            _soundObjects = new List<SceneObject>(SoundsCount);
            for (int i = 0; i < SoundsCount; i++)
            {
                var soundObject = GameEnvironment.RootScene.BFSearch<SceneObject>(string.Format(FreeSpinSoundTemplate, i));
                _soundObjects.Add(soundObject);
                //playing by signals
                soundObject.FindByType<BaseSoundSceneObject>().First().Loop = true;
            }

            _soundHoldAction = new HoldAction(StartBgSound, EndBgSound, false);

            GameEnvironment.SlotState.StartGeneralFreeSpins += (SpinResponseEx response) => _soundHoldAction.Hold();
            GameEnvironment.SlotState.StartGiftFreeSpins += (SpinResponseEx response) =>
            {
                // Release comes before the index changes, so any end callback it runs still
                // addresses the sound that was playing.
                _soundHoldAction.Release();
                CurrentSound = 0;
                _soundHoldAction.Hold();
            };
            GameEnvironment.SlotState.StartAutospins += () =>
            {
                _soundHoldAction.Release();
                CurrentSound = 0;
                _soundHoldAction.Hold();
            };

            GameEnvironment.SlotState.StopAutospins += () => _soundHoldAction.Release();
            GameEnvironment.SlotState.StopGeneralFreeSpins += (SpinResponseEx _) => _soundHoldAction.Release();
            GameEnvironment.SlotState.StopGiftFreeSpins += (SpinResponseEx _) => _soundHoldAction.Release();

            // Going into scatter during autospins or gift free spins stops the current sound
            // directly, outside the hold action.
            StateMachine.StopToScatter.Triggered += (Event @event) =>
            {
                if (GameEnvironment.SlotState.IsAutospins || GameEnvironment.SlotState.IsGiftFreeSpins)
                    EndBgSound();
            };

            GameEnvironment.ReelEngine.SlotsStoped += CheckForWin;
            GameEnvironment.ReelEngine.SlotsStoped += CheckForFreespinEnd;   
            GameEnvironment.ReelEngine.SlotsAccelerated += RestoreBgSound;
        }

        private void CheckForFreespinEnd()
        {
            // Stops every sound object, not only the current one, when the current response has no
            // free spins left and autospins are off.
            if (StateMachine.MakeRequest.CurrentResponse.FreeSpins.Count == 0 &&
                !GameEnvironment.SlotState.IsAutospins)
            {
                foreach (var soundObject in _soundObjects)
                    soundObject.PostStateMachineEvent(StopSoundStateName);
            }
        }

        private void RestoreBgSound()
        {
            // Acceleration outside free spins and autospins leaves the sound untouched.
            if (!GameEnvironment.SlotState.IsFreespins && 
                !GameEnvironment.SlotState.IsAutospins)
                return;

            StartBgSound();
        }

        private void CheckForWin()
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                if (GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.WinLines.Count > 0)
                    LowSound();
            }
        }

        private void EndBgSound()
        {
            _soundObjects[CurrentSound].PostStateMachineEvent(StopSoundStateName);
        }

        private void StartBgSound()
        {
            _soundObjects[CurrentSound].PostStateMachineEvent("sound");
        }
        
        private void LowSound()
        {
            _soundObjects[CurrentSound].PostStateMachineEvent("low_sound");
        }
    }
}
