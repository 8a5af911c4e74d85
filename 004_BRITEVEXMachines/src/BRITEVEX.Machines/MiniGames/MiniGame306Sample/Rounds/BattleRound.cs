/*
 * Runs one pick-and-resolve round over 16 scene buttons until one of two counters reaches zero,
 * then reports whether the player's weapon count is still above zero. OnInitialize collects the
 * buttons and scene objects, OnRestore can mark earlier picks, and WaitForResult awaits each pick
 * and sends it through the Processor with a BattleConverter. Each returned BallDto picks one of
 * three handlers, which animate the button and panel and drive the shared sound and wolf objects.
 * The counters are decremented only after the handler returns, so the handlers see the value from
 * before the hit.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.MiniGames.Infra;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
    public class BattleRound : SceneBase
    {
        private readonly CharacterPanel _panel;
        /// <summary>
        /// Passed only to the panel for display, while _weaponCount is the counter that falls
        /// during play.
        /// </summary>
        private readonly int _totalWeaponCount;
        private int _weaponCount;
        private int _wolfLifes;
        private SelectionItem[] _buttons;
        private SceneObject _wolfSoClose;
        private SceneObject _soundItem;
        private SceneObject _soundBg;
        
        protected override string ScenePath
        {
            get { return "bonus/round1/round2.object"; }
        }

        public BattleRound(CharacterPanel panel, int totalWeaponCount, int weaponCount, int wolfLifes)
        {
            _panel = panel;
            _totalWeaponCount = totalWeaponCount;
            _weaponCount = weaponCount;
            _wolfLifes = wolfLifes;
        }

        protected override void OnInitialize()
        {
            // The array order follows the item_{0} pattern, and OnRestore indexes into this same
            // order.
            _buttons = Scene.Select<AbstractButton>("item_{0}", 16)
                .Select(b => new SelectionItem(b))
                .ToArray();

            _wolfSoClose = Scene.ById("wolf_so_close");
            _soundItem = Scene.ById("sound_item");
            _soundBg = Scene.ById("sound_bg");
        }

        protected override void Init()
        {
            // The background sound starts here and returns to "default" only when a final hit or a
            // final loss is handled.
            _soundBg.ToState("start");
        }

        /// <summary>
        /// SelectedIndexes, Values and States are read as parallel lists, so entry i of each
        /// describes the same button. Restored buttons become untouchable so they cannot be picked
        /// again, but neither counter changes here.
        /// </summary>
        public void OnRestore(RestoreDto dto)
        {
            for (var i = 0; i < dto.SelectedIndexes.Count; i++)
            {
                var b = _buttons[dto.SelectedIndexes[i]];
                b.Item.IsTouchable = false;
                b.SetAmount(dto.Values[i]);
                b.ChangeState(dto.States[i].String);
            }
        }

        /// <summary>
        /// Returns true when the loop ends with _weaponCount above zero, which is the case when
        /// _wolfLifes reaches zero first. A BallType outside the three handled cases keeps the loop
        /// running.
        /// </summary>
        public async Task<bool> WaitForResult(Processor procesor)
        {
            _panel.ChangeBottomPanelSelectState(1);
            _panel.SetTotalWeaponCount(_totalWeaponCount);

            var selection = new Selection(_buttons.Select(b => b.Item));
            var converter = new BattleConverter();

            bool isContinue = true;
            do
            {
                //FIRE!!
                var choice = await selection.SelectionResult();
                
                //process RESULT
                var ballDto = await procesor.Process<BallDto>(choice, converter);
                // Maps the picked scene object back to its SelectionItem wrapper so that the
                // amount and state can be set on it.
                var selectedBall = _buttons.FirstOrDefault(b => b.Item == choice.SelectedObject);
                switch (ballDto.BallType)
                {
                    case BallDto.BallTypes.WinPoints:
                        await ProcessWinPoints(ballDto, selectedBall);
                        break;
                    case BallDto.BallTypes.WolfLose:
                        await ProcessWolfLose(ballDto, selectedBall);
                        // Decrementing after the handler lets ProcessWolfLose treat _wolfLifes ==
                        // 1 as the last hit. For example, starting from 3, the third hit sees 1,
                        // dims the board, then drops the counter to 0 and ends the loop.
                        _wolfLifes--;
                        isContinue = _wolfLifes != 0;
                        break;
                    case BallDto.BallTypes.PersonLose:
                        await ProcessPersonLose(ballDto, selectedBall);
                        // The same ordering applies here, so FlyWithParticleLoseLife and
                        // WolfChangeState both get the count from before this loss.
                        _weaponCount--;
                        isContinue = _weaponCount != 0;
                        break;
                    default:
                        isContinue = true;
                        break;
                }
            } while (isContinue);

            // Stops listening for picks once the round is decided.
            selection.Unsubscribe();
            return _weaponCount > 0;
        }

        private async Task ProcessWinPoints(BallDto ballDto, SelectionItem selectedBall)
        {
            //show sign/icon
            SoundItemWin();
            selectedBall.SetAmount(ballDto.LevelAmount);
            await selectedBall.ChangeStateAsync("win");
            
            //fly sign/icon
            await _panel.FlyWithParticleWinAmount(selectedBall.Item, ballDto.LevelAmount);
            await _panel.SetTotalWinAnimated(ballDto.TotalWin);
            SoundItemDefault();
        }

        private async Task ProcessWolfLose(BallDto ballDto, SelectionItem selectedBall)
        {
            //show sign/icon
            SoundItemBigWin();
            selectedBall.SetAmount(ballDto.LevelAmount);
            await selectedBall.ChangeStateAsync("big_win");

            //fly sign/icon
            await _panel.FlyWithParticleWolfLife(selectedBall.Item, _wolfLifes);
            await _panel.FlyWithParticleWinAmount(selectedBall.Item, ballDto.LevelAmount);
            await _panel.SetTotalWinAnimated(ballDto.TotalWin);
            SoundItemDefault();

            //change wolf
            if (_wolfLifes == 1)
            {
                await DimAllButtons(ballDto);
                await Scene.ById("bg_select").ToStateAsync("win");
                _soundBg.ToState("default");    
            }
        }
    
        private async Task ProcessPersonLose(BallDto ballDto, SelectionItem selectedBall)
        {
            //show sign/icon
            SoundItemLose();
            selectedBall.SetAmount(ballDto.LevelAmount);
            await selectedBall.ChangeStateAsync("lose");

            //fly sign/icon
            await _panel.FlyWithParticleLoseLife(selectedBall.Item, _weaponCount);
            await _panel.FlyWithParticleWinAmount(selectedBall.Item, ballDto.LevelAmount);
            
            WolfChangeState();
            
            await _panel.SetTotalWinAnimated(ballDto.TotalWin);
            SoundItemDefault();

            //process final
            if (_weaponCount == 1)
            {
                await DimAllButtons(ballDto);
                await Scene.ById("bg_select").ToStateAsync("lose");
                // On the final loss, the background sound is reset only after a 3000 ms wait that
                // follows the background state change.
                await Scene.WaitAsync(3000);
                _soundBg.ToState("default");
            }
        }

        private async Task DimAllButtons(BallDto ballDto)
        {
            // Gives every button its icon text from the DTO before moving all of them to the DTO's
            // dim states.
            _buttons.Select(b => b.Item).ChangeText(ballDto.Icons);
            await _buttons.Select(b => b.Item).ToStateAsync(ballDto.DimStates, "up");
        }
        
        private void WolfChangeState()
        {
            // Uses the count before the decrement, so if _weaponCount is 3, successive losses give
            // "fail_1", "fail_2" and "fail_3".
            _wolfSoClose.ToState("fail_" + (4 - _weaponCount));
        }

        private void SoundItemBigWin()
        {
            _soundItem.ToState("big_win");
        }

        private void SoundItemWin()
        {
            _soundItem.ToState("win");
        }

        private void SoundItemLose()
        {
            _soundItem.ToState("lose");
        }

        private void SoundItemDefault()
        {
            _soundItem.ToState("default");
        }
    }
}
