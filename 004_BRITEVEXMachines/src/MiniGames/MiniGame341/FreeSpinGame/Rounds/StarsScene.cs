/*
 * Runs a twelve-star pick bonus in which each pick costs one and reveals either extra picks or
 * free spins, and returns the free-spin total at the end. OnInitialize binds the scene objects,
 * Init sets three picks and zero spins, and Play waits for taps and sends each one to the
 * processor until a result is marked last. Restore rebuilds a saved round (counters and
 * already-opened stars) and then enters Play without the intro. The _picked array is shared by
 * both paths, so stars opened before a restore are still skipped.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;


namespace BRITEVEX.Machines.MiniGames.MiniGame341.FreeSpinGame.Rounds
{
    internal class StarsScene : SceneBase
    {
        private StarItem[] _stars;
        /// <summary>
        /// Indexed by star position; the size matches the twelve buttons selected in OnInitialize.
        /// </summary>
        private readonly bool[] _picked = new bool[12];
        private SceneObject _picksText;
        private SceneObject _freeSpinsText;
        private SceneObject _startAnim;
        private SceneObject _starsBlickRendererRt;
        private SceneObject _picksHolder;
        private SceneObject _freeSpinsHolder;

        private SceneObject _bgSound;
        private SceneObject _onClickSound;

        private SceneObject _onWinFreeSpinSound;
        private SceneObject _onWinPicksSound;

        private SceneObject _flySound;

        private int _picks;
        private int _freeSpins;
        private FlyManager _flyManager;


        protected override string ScenePath => "bonus/scatter/scene.object";

        protected override void OnInitialize()
        {
            // Pairs button item_N with holder itemHolder_N by position, so _stars[i], _picked[i]
            // and the reveal arrays all refer to the same star.
            _stars = Scene.Select<Evtero.SceneV2.Widgets.Button>("item_{0}", 12).Select((x, i) => new { x, i }).Select(b => new StarItem(b.x, Scene.ById<SceneObject>($"itemHolder_{b.i}"))).ToArray();
            _picksText = Scene.ById<SceneObject>("txt_totalPicks");
            _freeSpinsText = Scene.ById<SceneObject>("txt_totalFreeSpins");
            _startAnim = Scene.ById<SceneObject>("startAnim");
            _flyManager = new FlyManager(Scene.ById<SceneObject>($"fly_{0}"), Scene.ById<SceneObject>($"fly_{1}"));
            _picksHolder = Scene.ById<SceneObject>("picksHolder");
            _freeSpinsHolder = Scene.ById<SceneObject>("freeSpinsHolder");

            _bgSound = Scene.ById<SceneObject>("sound_bg");
            _onClickSound = Scene.ById<SceneObject>("sound_click");

            _onWinFreeSpinSound = Scene.ById<SceneObject>($"sound_win_{0}");
            _onWinPicksSound = Scene.ById<SceneObject>($"sound_win_{1}");

            _flySound = Scene.ById<SceneObject>($"sound_fly");
            _starsBlickRendererRt = Scene.ById<SceneObject>("starBlick_render");
        }

        /// <summary>
        /// With isRestore true, the intro is skipped and the touch state and counters set by
        /// Restore are used as they are.
        /// </summary>
        public async Task<int> Play(Processor processor, bool isRestore)
        {
            FreeSpinGameConverter converter = new FreeSpinGameConverter();
            if (!isRestore)
            {
                // Stars stay untouchable while the intro animation plays and are enabled only once
                // it finishes.
                SetItemsTouchability();

                _bgSound.PlaySound("default", "fade_in");
                await _startAnim.ToStateAsync("anim");

                _startAnim.ToState("static");
                _starsBlickRendererRt.ToState("show");
                SetItemsTouchability(true);
            }

            Selection selection = new Selection(_stars.Select(l => l.Item));
            FreeSpinGameDto dto = new FreeSpinGameDto();

            do
            {
                SelectionResult result = await selection.SelectionResult();
                // Disabling the tapped star stops a second selection of the same button.
                result.SelectedObject.IsTouchable = false;

                _bgSound.PlaySound("default", "fade_in");
                _onClickSound.PlaySound();

                // A star that is already open is skipped; continue goes to the loop condition,
                // which checks Last on the previous result (a fresh dto before any pick).
                if (_picked[result.SelectedIndex])
                    continue;

                dto = await processor.Process(result, converter);
                // The opened flag uses the index the processor returns, while the visuals below
                // use the tapped index.
                _picked[dto.Star] = true;
                StarItem item = _stars[result.SelectedIndex];

                // The pick is charged before the reward is added: with 3 picks and a Picks star
                // worth 2, the counter shows 2 during the animation and 4 after it.
                _picks--;

                _picksText.ChangeText(_picks);
                item.SetAmount(dto.Amount);
                _flyManager.SetText(dto.Amount);
                switch (dto.Type)
                {
                    case StarType.Picks:
                        _picks += dto.Amount;
                        await PlayPicksAnimation(item); 
                        break;
                    case StarType.FreeSpins:
                        _freeSpins += dto.Amount;
                        await PlayFreeSpinsAnimation(item);
                        break;
                    default:
                        break;
                }
                // Both counters are refreshed only after the fly animation has finished.
                _picksText.ChangeText(_picks);
                _freeSpinsText.ChangeText(_freeSpins);

            } while (!dto.Last);

            selection.Unsubscribe();

            // After the last pick, each unopened star shows the value and type the processor
            // reports for its position; Picks stars use "dim_1" and all others "dim_0".
            for (int i = 0; i < _picked.Length; i++)
            {
                if (_picked[i])
                    continue;

                _stars[i].SetAmount(dto.Icons[i]);
                _stars[i].ChangeState(dto.Types[i] == StarType.Picks ? "dim_1" : "dim_0");
            }

            // A 3000 ms pause keeps the final board on screen before the total is returned.
            await Scene.WaitAsync(3000);

            return _freeSpins;
        }

        /// <summary>
        /// Plays the sound and the win animation, waits one second, then flies the amount from the
        /// star to the picks counter.
        /// </summary>
        private async Task PlayPicksAnimation(StarItem starItem)
        {
            _onWinPicksSound.PlaySound();
            starItem.PlayWinPicksAnimation();

            await Scene.WaitAsync(1000);

            _flySound.PlaySound();
            await _flyManager.DoFlyPicks(starItem.ItemHolder, _picksHolder);
        }

        private async Task PlayFreeSpinsAnimation(StarItem starItem)
        {
            _onWinFreeSpinSound.PlaySound();
            starItem.PlayWinFreeSpinsAnimation();
            
            await Scene.WaitAsync(1000);

            _flySound.PlaySound();
            await _flyManager.DoFlyFreeSpins(starItem.ItemHolder, _freeSpinsHolder);
        }

        /// <summary>
        /// Each round starts with three picks and zero free spins.
        /// </summary>
        protected override void Init()
        {
            InitProperties(3,0);
        }

        private void InitProperties(int picks, int spins)
        {
            _picks = picks;
            _freeSpins = spins;

            _picksText.ChangeText(_picks);
            _freeSpinsText.ChangeText(_freeSpins);
        }

        /// <summary>
        /// Marks the star as opened so Play ignores it, and shows its amount in the static state
        /// for its type.
        /// </summary>
        public async Task SetStarAsync(int index, int amount, StarType type)
        {
            _stars[index].Item.IsTouchable = false;
            _picked[index] = true;
            StarItem item = _stars[index];
            item.SetAmount(amount);
            await item.ChangeStateAsync(type ==  StarType.Picks ? "static_1" : "static_0");
        }

        public async Task<int> Restore(Processor processor)
        {
            FreeSpinGameRestoreDto dto = processor.ProcessRestore(new RestoreFreeSpinGameConverter());

            InitProperties(dto.Picks, dto.FreeSpins);
            SetItemsTouchability();

            // For each saved pick, Values[i] is the amount, Icons[i] the star index and Types[i]
            // the type; all stars are restored at the same time.
            var tasks = dto.Values
                .Select(async (t, i) =>
                    await SetStarAsync(dto.Icons[i], t, dto.Types[i])
                ).ToList();

            await Task.WhenAll(tasks);

            _bgSound.PlaySound("default", "fade_in");
            await _startAnim.ToStateAsync("anim_1");

            NewMinigameEngine.Helpers.StateHelpers.ToState(_startAnim, "static");

            _starsBlickRendererRt.ToState("show");
            // Only unopened stars are enabled here, because Play skips its own enabling step when
            // restoring.
            for (int i = 0; i < _stars.Length; i++)
            {
                if (_picked[i])
                    continue;

                _stars[i].Item.IsTouchable = true;
            }

            int result = await Play(processor, true);

            return result;
        }

        /// <summary>
        /// With no argument, every star is disabled.
        /// </summary>
        private void SetItemsTouchability(bool isTouchable = false)
        {
            foreach (var _star in _stars)
            {
                _star.Item.IsTouchable = isTouchable;
            }
        }
    }
}
