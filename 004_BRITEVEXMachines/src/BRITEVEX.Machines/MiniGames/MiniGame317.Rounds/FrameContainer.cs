/*
 * Hosts a swappable round frame inside the bonus scene and drives the overlay around it: total-win
 * text, multiplier flight, bat, key and particle effects, witch states, per-round instructions and
 * sounds. OnInitialize looks up the overlay nodes by id, so the other methods must only run after
 * it. SetFrame swaps frames and disposes the old one. The async methods chain moves, state changes
 * and waits so that a caller can await a whole effect before going on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    internal class FrameContainer : SceneBase
    {
        /// <summary>
        /// Current round frame; once set it belongs to this container, because SetFrame disposes it
        /// when it is replaced.
        /// </summary>
        private SceneBase _frame;
        private SceneObject _framePlaceholder;
        private SceneObject[] _witches;
        private SceneObject _winText;
        private SceneObject _map;
        private SceneObject _key;
        private SceneObject _bat;
        private SceneObject _witch;
        private SceneObject _particle;
        private SceneObject _instruction;
        private SceneObject _centerHolder;
        private SceneObject _topHolder;
        private SceneObject _bgSound;
        private SceneObject _startText;
        private SceneObject _outText;
        private SceneObject _transitionSound;
        private SceneObject _multiplierTxt;
        protected override string ScenePath
        {
            get { return "bonus/round0/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _framePlaceholder = Scene.FindById<SceneObject>("roud_holder");
            _winText = Scene.FindById<SceneObject>("total_win");
            _map = Scene.FindById<SceneObject>("map");
            _key = Scene.FindById<SceneObject>("key");
            _bat = Scene.FindById<SceneObject>("bat");
            _witch = Scene.FindById<SceneObject>("witch");
            _particle = Scene.FindById<SceneObject>("particle");
            _instruction = Scene.FindById<SceneObject>("instruction");
            _centerHolder = Scene.FindById<SceneObject>("center_holder");
            _topHolder = Scene.FindById<SceneObject>("top_holder");
            _bgSound = Scene.FindById<SceneObject>("bg_sound");
            _startText = Scene.FindById<SceneObject>("start_txt");
            _outText = Scene.FindById<SceneObject>("out_txt");
            _transitionSound = Scene.FindById<SceneObject>("transition_sound");
            _multiplierTxt = Scene.FindById<SceneObject>("multiplier_txt");
            // Collects the nodes under _witch that match the "witch{0}" pattern with argument 3;
            // AnimateWitch indexes this array, so an index outside its length throws.
            _witches = PatternNodeSelector.Select<SceneObject>(_witch, "witch{0}", 3).ToArray();
        }

        public void SetFrame(SceneBase frame)
        {
            // The first call has no previous frame; later calls detach the old scene before
            // disposing it, so the placeholder never keeps a disposed child.
            if (_frame != null)
            {
                _framePlaceholder.RemoveChild(_frame.Scene);
                _frame.Dispose();
            }

            _frame = frame;
            // A null frame throws here on _frame.Scene, after _frame has already been set to null.
            _framePlaceholder.AddChild(_frame.Scene);
        }

        public void SetTotalWin(long value)
        {
            _winText.ChangeText(value);
        }

        public async Task MultiplyWin(ResultDto result, SceneObject witch)
        {
            // The multiplier text starts at the given witch, shows the item value and flies to the
            // win text over 1200. The win text then switches to the new total, and the method
            // holds for 5500.
            await _multiplierTxt.MoveAsync(witch);
            _multiplierTxt.ChangeText(result.ItemValue);
            _multiplierTxt.ToState("show");
            await _multiplierTxt.MoveAsync(_winText, 1200);
            _multiplierTxt.ToState("default");
            _winText.ToState("anim");
            _winText.ChangeText(result.TotalWin);
            await Scene.WaitAsync(5500);
        }

        public void PlayTransitionSound()
        {
            // Passing through default before sound means each call enters the sound state from
            // another state rather than requesting one it may already be in.
            _transitionSound.ToState("default");
            _transitionSound.ToState("sound");
        }

        public void StopBgSound()
        {
            _bgSound.ToState("default");
        }

        public void SetWitch(int index)
        {
            _witch.ToState(string.Format("round_{0}", index));
        }

        public void AnimateWitch(int index, bool isWin)
        {
            _witches[index].ToState(isWin ? "win" : "lose");
        }

        /// <summary>
        /// One round index selects matching states on four nodes; note the differing formats, e.g.
        /// index 2 gives "round_2", "round2", "game2" and "txt_2".
        /// </summary>
        public void SetStartInstraction(int index)
        {
            _map.ToState(string.Format("round_{0}", index));
            _instruction.ToState(string.Format("round{0}", index));
            _bgSound.ToState(string.Format("game{0}", index));
            _startText.ToState(string.Format("txt_{0}", index));
        }

        public async Task ShowOutInstraction(int index)
        {
            await _outText.ToStateAsync(string.Format("txt_{0}", index));
        }

        public async Task ShowBat(SceneObject item, long totalWin)
        {
            await _particle.MoveAsync(item);
            await _bat.MoveAsync(item);
            _bat.ToState("show");
            await Scene.WaitAsync(800);
            _particle.ToState("show");
            // Not awaited, so the bat flies to the centre while the particle flies to the win text
            // at the same time.
            _bat.Move(_centerHolder, 1400);

            await _particle.MoveAsync(_winText, 600);
            SetTotalWin(totalWin);
            _winText.ToState("anim");
            await Scene.WaitAsync(1000);
            // The bat leaves for the top holder only after the win text has updated and a further
            // 1000 has passed.
            await _bat.MoveAsync(_topHolder, 1200);
        }

        public async Task ShowParticle(SceneObject item, long totalWin)
        {
            await Scene.WaitAsync(700);
            await _particle.MoveAsync(item, 100);
            _particle.ToState("show");
            await _particle.MoveAsync(_winText, 600);
            // The particle returns to default after arriving, whereas ShowBat leaves it in "show".
            _particle.ToState("default");
            SetTotalWin(totalWin);
            await _winText.ToStateAsync("anim");
        }

        public async Task ShowKeyFlight(SceneObject item)
        {
            // The key appears at the item, rests 800, moves to the centre, rests 300, moves to the
            // top, then waits 500 more before the task completes.
            await _key.MoveAsync(item);
            _key.ToState("show");
            await Scene.WaitAsync(800);
            await _key.MoveAsync(_centerHolder, 1400);
            await Scene.WaitAsync(300);
            await _key.MoveAsync(_topHolder, 1200);
            await Scene.WaitAsync(500);
        }
    }
}
