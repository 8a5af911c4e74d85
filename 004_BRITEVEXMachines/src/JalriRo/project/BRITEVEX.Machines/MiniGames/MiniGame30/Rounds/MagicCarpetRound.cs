/*
 * Runs a bonus round in which gems drift across the screen on one of two sides and the player taps
 * them to collect prizes until the processor reports the last pick. Two per-frame handlers share
 * the gem state. UpdateSpawn takes wrappers from a pool and launches them, while UpdateGems moves
 * active gems and returns finished ones to the pool while picks remain. CollectGems drives the
 * loop: it awaits a tap, sends it to the processor, plays the monkey's reach and return around the
 * gem's win effect, and updates the counters. Init must run after OnInitialize, because it wraps
 * the gems that OnInitialize looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Basic;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using static Evtero.Tweeners;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame30.Rounds
{
    internal class MagicCarpetRound : SceneBase
    {
        /// <summary>
        /// Left and Right index the start and finish arrays and the per-side monkey arrays, and
        /// Gen() picks between them.
        /// </summary>
        private const int SideCount = 2;
        private const int Left = 0;
        private const int Right = 1;

        /// <summary>
        /// Static so that the nested GemWrapper and the static Gen share one generator; Init
        /// replaces it each time it runs.
        /// </summary>
        private static Random _random;

        /// <summary>
        /// A wrapper is either waiting here or in the active set, or in neither once picks have run
        /// out.
        /// </summary>
        private Queue<GemWrapper> _gemPool;
        private HashSet<GemWrapper> _activeGems;
        /// <summary>
        /// Keyed by each gem's button, so a selection result can be traced back to its wrapper and
        /// side.
        /// </summary>
        private Dictionary<SceneObject, GemWrapper> _wrappers;

        private int _picks;
        private long _totalWin;

        private SceneObject[] _gems;
        private SceneObject[] _start;
        private SceneObject[] _finish;
        private SceneObject _genie;
        private SceneObject _picksText;
        private SceneObject _totalWinText;

        private SceneObject _monkey;
        private SceneObject _gemSound;

        private string[] _monkeyCollect;
        private string[] _monkeyBack;
        private float[] _monkeyCollectDuration;
        private float[] _monkeyBackDuration;

        /// <summary>
        /// Time since the last spawn, which keeps adding up every frame even while the pool is
        /// empty.
        /// </summary>
        private double _lastSpawn;
        private double _maxDuration;

        /// <summary>
        /// Static so that GemWrapper.Update can read them to decide when a gem stops being
        /// touchable.
        /// </summary>
        private static SceneObject _leftBorder;
        private static SceneObject _rightBorder;
        private static Selection _selection;

        public int Picks
        {
            get { return _picks; }
            set
            {
                _picks = value;
                _picksText.ChangeText(_picks);
                // The genie state changes only for a positive count, so reaching zero leaves the
                // last state shown.
                if (_picks > 0)
                    _genie.ToState(string.Format("Picks_{0}", _picks));
            }
        }

        public long TotalWin
        {
            get { return _totalWin; }
            set
            {
                _totalWin = value;
                _totalWinText.ChangeText(_totalWin);
            }
        }

        /// <summary>
        /// Stamped onto each selection result and advanced once per pick.
        /// </summary>
        public int SelectedIndex;

        protected override string ScenePath { get { return "bonus/round2/scene.object"; } }

        protected override void OnInitialize()
        {
            _gems = Scene.Select<SceneObject>("gem_{0}", 3).ToArray();

            _start = new[] { Scene.ById("start_left"), Scene.ById("start_right") };
            _finish = new[] { Scene.ById("finish_left"), Scene.ById("finish_right") };

            _monkey = Scene.ById("monkey");
            _monkeyCollect = new[] { "mid_left", "mid_right" };
            _monkeyCollectDuration = new[]
            {
                Duration(_monkey, _monkeyCollect[0]),
                Duration(_monkey, _monkeyCollect[1])
            };
            _monkeyBack = new[] { "left_mid", "right_mid" };
            _monkeyBackDuration = new[]
            {
                Duration(_monkey, _monkeyBack[0]),
                Duration(_monkey, _monkeyBack[1])
            };

            _gemSound = Scene.ById("item_sound");

            var ui = Scene.ById("UI");
            _genie = ui.ById("fingers");
            _picksText = ui.ById("picks");
            _totalWinText = ui.ById("total_win");

            _leftBorder = Scene.ById("border_left");
            _rightBorder = Scene.ById("border_right");
        }

        private static float Duration(SceneObject sceneObject, string stateId)
        {
            // First throws if no child state has this id, so every named monkey state must exist
            // in the scene.
            var en = sceneObject.StateMachine.Children.First(s => s.Id == stateId);
            return en.EnterAction.Duration;
        }

        protected override void Init()
        {
            _random = new Random();
            const int gemCount = 3;

            _gemPool = new Queue<GemWrapper>(gemCount);
            _activeGems = new HashSet<GemWrapper>();
            _wrappers = new Dictionary<SceneObject, GemWrapper>(gemCount);
            for (var i = 0; i < gemCount; i++)
            {
                var gw = new GemWrapper(_gems[i], _random);
                _gemPool.Enqueue(gw);

                _wrappers[gw.Button] = gw;
            }

            // The longest gem travel time, used to space out spawns.
            _maxDuration = _gemPool.Max(gw => gw.Duration);
        }

        public async Task CollectGems(Processor processor)
        {
            var gemConverter = new GemConverter();
            _selection = new Selection(_wrappers.Values.Select(gw => gw.Button));

            var gemDto = new GemDto();
            var framePulse = Scene.Game;
            framePulse.FramePulsate += UpdateSpawn;
            framePulse.FramePulsate += UpdateGems;

            while (!gemDto.Last)
            {
                var result = await _selection.SelectionResult();
                // Post-increment: if the field is 0, this pick gets 0 and the field becomes 1.
                result.SelectedIndex = SelectedIndex++;

                gemDto = await processor.Process(result, gemConverter);
                // Once Picks reaches zero, UpdateGems stops returning gems to the pool.
                Picks--;

                var gw = _wrappers[result.SelectedObject];
                // The animation is not awaited; the code waits for its measured enter duration
                // instead, so the gem's win effect starts when the reach ends.
                _monkey.ToStateAsync(_monkeyCollect[gw.Side]);
                await Scene.WaitAsync(_monkeyCollectDuration[gw.Side]);

                gw.Collect(gemDto.LevelAmount);

                // Stop before play restarts the sound if an earlier one is still playing.
                _gemSound.ToState("stop");
                _gemSound.ToState("play");

                _monkey.ToStateAsync(_monkeyBack[gw.Side]);
                await Scene.WaitAsync(_monkeyBackDuration[gw.Side]);

                TotalWin = gemDto.TotalWin;
            }

            _selection.Unsubscribe();
            // Spawning stops first, but UpdateGems stays subscribed through the wait so that gems
            // still on screen keep moving, expire or finish their win state.
            framePulse.FramePulsate -= UpdateSpawn;
            await Scene.WaitAsync(2500);
            Scene.ById("bg_sound").ToState("off");
            framePulse.FramePulsate -= UpdateGems;
        }

        private void UpdateSpawn(GameTime time)
        {
            _lastSpawn += time.ElapsedTime.TotalMilliseconds;
            if (_gemPool.Count == 0) return;

            // For example, a max duration of 3000 with two gems pooled gives d = 1000; after more
            // than 1000 idle, each frame has about even odds. A full pool of three spawns at once.
            var d = _maxDuration / (_gemPool.Count + 1);
            var spawn = _gemPool.Count == 3 || (_lastSpawn > d && Gen() == 0);
            if (!spawn) return;

            _lastSpawn = 0;
            var gw = _gemPool.Dequeue();
            gw.Spawn(_start, _finish);
            _activeGems.Add(gw);
        }

        private void UpdateGems(GameTime time)
        {
            // The loop iterates over a copy because it removes from the set.
            var gws = _activeGems.ToArray();
            foreach (var gw in gws)
            {
                // True means the gem is finished, either because it expired or because it was
                // collected and its win state completed.
                if (!gw.Update(time)) continue;

                _selection.Dismiss(gw.Button);
                _activeGems.Remove(gw);
                if (_picks > 0) _gemPool.Enqueue(gw);
            }
        }

        private static int Gen()
        {
            // Gives 0 when NextDouble is below 0.5 and 1 otherwise, so about even odds; the result
            // also serves as a side index.
            return (int) Math.Floor(_random.NextDouble() + 0.5);
        }

        private class GemWrapper
        {
            private readonly SceneObject _gem;
            private readonly SceneObject _type;
            private readonly Button _button;
            private readonly Numeric _scale;

            private readonly double _duration;
            private double _time;

            private Vector2D _start;
            private Vector2D _finish;

            private bool _collected;
            private bool _respawnAllowed;

            public double Duration { get { return _duration; } }
            public Button Button { get { return _button; } }
            public int Side { get; private set; }

            public GemWrapper(SceneObject gem, Random random)
            {
                _gem = gem;
                // Sets the outer class's static generator to the instance that was passed in.
                _random = random;
                _button = gem.ById<Button>("gem_button");
                _type = gem.ById("type");
                var progressBar = gem.ById<ProgressBar>("scale");
                _scale = progressBar.Numeric;

                _gem.Visible = false;

                // Travel time is the progress bar's first collected action duration, so movement
                // and scaling share one length.
                _duration = progressBar.CollectActions(progressBar.ActionId).First().Duration;
            }

            public void Spawn(IList<SceneObject> start, IList<SceneObject> finish)
            {
                Side = Gen();
                _start = start[Side].Model.Position;
                _finish = finish[Side].Model.Position;

                // The upper bound of Next is exclusive, so the state is gemtype_1 to gemtype_4.
                _type.ToState(string.Format("gemtype_{0}", _random.Next(1, 5)));
                _button.ToState("up");
                _button.IsTouchable = true;
                _gem.Visible = true;

                _gem.Model.Position = _start;
                _scale.Value = 0;

                // Resets the flags and the clock so that a recycled wrapper starts fresh.
                _respawnAllowed = false;
                _collected = false;
                _time = 0;
            }

            public bool Update(GameTime time)
            {
                // A collected gem stops moving and reports finished only after the win state has
                // set _respawnAllowed.
                if (_collected) return _collected && _respawnAllowed;

                _time += time.ElapsedTime.TotalMilliseconds;
                if (_time > _duration)
                {
                    _gem.Visible = false;
                    return true;
                }

                // The fraction of the trip covered; for example, 750 of 3000 gives 0.25, a quarter
                // of the way from start to finish, with the scale set to Cubic.EaseOut of the same
                // fraction.
                var norm = Convert.ToSingle(_time/_duration);
                _gem.Model.Position = Vector2D.LinearInterpolation(_start, _finish, norm);
                _scale.Value = Cubic.EaseOut(norm, 0, 1);

                // A left-side gem becomes untouchable once its X is below the left border, and a
                // right-side gem once its X is above the right border.
                if (Side == Left)
                {
                    if(_gem.Model.Position.X < _leftBorder.Model.Position.X)
                        _button.IsTouchable = false;
                }
                else if (_gem.Model.Position.X > _rightBorder.Model.Position.X)
                    _button.IsTouchable = false;

                return false;
            }

            public void Collect(long amount)
            {
                _collected = true;
                _button.ChangeText(amount);
                // The flag flips only when the win state's task completes; until then Update
                // returns false and the gem stays active.
                _button.ToStateAsync("win").ContinueWith(_ => _respawnAllowed = true);
            }
        }
    }
}
