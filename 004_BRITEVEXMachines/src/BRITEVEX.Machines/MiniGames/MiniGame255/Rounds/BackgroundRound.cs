/*
 * Loads a round scene and manages the sub-round scenes shown inside its item holder, along with
 * its transition map, background sound and timer objects. OnInitialize looks up these objects by
 * id, and every later member uses them. Init resets the transition map and silences the background
 * sound. Sub-round scenes are attached under their round id and later hidden, detached and
 * disposed by that same id.
 */
using System;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame255.Rounds
{
    internal class BackgroundRound : SceneBase
    {
        private SceneObject _itemHolder0;

        private SceneObject _transitionMap;
        private SceneObject _soundBg;
        private SceneObject _timer;

        protected override string ScenePath
        {
            get { return "bonus/round0/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _itemHolder0 = Scene.ById("itemHolder_0");

            _transitionMap = Scene.ById("transition_map");
            _soundBg = Scene.ById("sound_bg");
            _timer = Scene.ById("timer");
        }

        protected override void Init()
        {
            _transitionMap.ToState("default");
            TurnOffBackgroundMusic();
        }

        public void AddRound(SubRound round)
        {
            if (round != null)
            {
                _itemHolder0.AddChildWithId(round.Scene, round.RoundId);
            }
        }

        /// <summary>
        /// The caller cannot await this; it returns at the first await, and the child is removed
        /// and disposed only after HideRound completes.
        /// </summary>
        public async void RemoveRound(SubRound round)
        {
            if (round != null)
            {
                await round.HideRound();
                _itemHolder0.RemoveChildById(round.RoundId, ComponentRemoveMode.RemoveAndDispose);
            }
        }

        public Task WaitForNextRound()
        {
            // The timer is set to off before the returned task enters the timer state, so that
            // state is always entered from off.
            _timer.ToState("off");
            return _timer.ToStateAsync("timer");
        }

        public Task ShowSandAnimation(string roundId)
        {
            return _transitionMap.ToStateAsync(roundId);
        }

        public void PlayBackgroundSoundForRound(string roundId)
        {
            // Going through default first means the round's sound state is entered from default
            // even if roundId is already the current state.
            _soundBg.ToState("default");
            _soundBg.ToState(roundId);
        }

        public void TurnOffBackgroundMusic()
        {
            _soundBg.ToState("default");
        }
    }
}
