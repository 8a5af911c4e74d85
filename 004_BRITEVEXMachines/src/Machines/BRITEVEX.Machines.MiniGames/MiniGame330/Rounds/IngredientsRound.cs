/*
 * Runs one pick round of a pizza-themed minigame: the player picks item buttons, each pick is sent
 * to a processor, and the returned RoundDto drives item, chef, fly, cash and total-win animations.
 * WaitForResult plays an intro, then loops selection, processing and a handler chosen by
 * GetHandler from the win type. A cash result keeps the loop going, while a pizza or any other
 * result plays the finish reveal and returns that dto. ProcessMouse and the state-name properties
 * are virtual so subclasses can change the losing visuals. Restore re-marks already-won items from
 * saved results.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
    internal class IngredientsRound : BasePizzaRound
    {
        /// <summary>
        /// Duration given to every fly and cash move in the handlers.
        /// </summary>
        private const int MoveDuration = 750;
        /// <summary>
        /// Pause after the final reveal, before the chef sound is stopped.
        /// </summary>
        private const float DelayDuration = 2500;

        private readonly string _path;
        private readonly Sounds _sounds;

        private AbstractButton[] _items;
        private SceneObject[] _steps;
        private SceneObject _fly;
        private SceneObject _cash;
        private SceneObject _chef;
        private SceneObject _pizza;
        private SceneObject _picture;
        private SceneObject _totalWin;
        private SceneObject _tooltip;
        /// <summary>
        /// Last selection made; it stays null until the first pick, which the tooltip callback in
        /// ShowStartAnimation relies on.
        /// </summary>
        private SelectionResult _choice;

        protected override string ScenePath
        {
            get { return _path; }
        }

        protected virtual string LoseItemStateName
        {
            get { return "lose"; }
        }

        protected virtual string LoseFlyStateName
        {
            get { return "mouse"; }
        }

        internal IngredientsRound(string path, Sounds sounds)
        {
            _path = path;
            _sounds = sounds;
        }

        protected override void OnInitialize()
        {
            // Restored result ids index straight into this array.
            _items = Scene.Select<AbstractButton>("item{0}", 15).ToArray();
            // Round panels, indexed by dto.NextRoundId in the pizza, lose and finish steps.
            _steps = Scene.Select<SceneObject>("panel_round{0}", 4).ToArray();
            _fly = Scene.ById("fly");
            _cash = Scene.ById("fly_result");
            _chef = Scene.ById("chef");
            _pizza = Scene.ById("pizza");
            _picture = Scene.ById("screen");
            _totalWin = Scene.ById("totalwin");
            _tooltip = Scene.ById("floating_text");
        }

        protected override void Init()
        {
            _totalWin.ChangeText(0);
        }

        public override void Init(int totalWin)
        {
            _totalWin.ChangeText(totalWin);
        }

        public async override Task<RoundDto> WaitForResult(Processor processor)
        {
            _sounds.BgSound.ToState("play");

            var selection = new Selection(_items);
            var converter = new RoundConverter();

            await ShowStartAnimation();

            while (true)
            {
                // Stored in the field, not a local, so the start-animation callback can see that a
                // pick has already happened.
                _choice = await selection.SelectionResult();
                var dto = await processor.Process(_choice, converter);

                _sounds.ItemSound.ToState();

                await GetHandler(dto.PickResult.WinType)(dto, _choice.SelectedObject);

                // Only Cash continues the loop; Pizza and every other win type end the round here.
                var hasShowFinishAnimation = dto.PickResult.WinType != WinType.Cash;

                if (hasShowFinishAnimation)
                {
                    await ShowFinishAnimation(dto);

                    return dto;
                }
            }
        }

        public override void Restore(RestoreDto dto)
        {
            _totalWin.ChangeText(dto.TotalWin);

            foreach (var result in dto.RestoredResults)
            {
                // Each id must be a valid index into _items; the item shows its amount in the win
                // state and is made untouchable so it cannot be picked again.
                _items[result.Id].ChangeText(result.Amount);
                _items[result.Id].ToState("win");
                _items[result.Id].IsTouchable = false;
            }
        }

        private delegate Task ResultHandler(RoundDto dto, SceneObject selectedObject);

        /// <summary>
        /// Any win type other than Cash or Pizza falls through to ProcessMouse.
        /// </summary>
        private ResultHandler GetHandler(WinType winType)
        {
            if (winType == WinType.Cash)
            {
                return ProcessWinPoints;
            }

            if (winType == WinType.Pizza)
            {
                return ProcessPizza;
            }

            return ProcessMouse;
        }

        private async Task ShowStartAnimation()
        {
            // Only still-touchable items are affected, so restored wins stay disabled after the
            // intro re-enables the rest.
            var unselected = _items.Where(p => p.IsTouchable).ToArray();

            SetTouchable(unselected, false);
            _chef.ToState("wink");
            
            var enterAction = _tooltip.StateMachine.FindStateById("show_text").EnterAction;
            // Declared as null first so the lambda can refer to itself and unsubscribe, which
            // makes it run once.
            Action tooltipEnterActionDone = null;
            tooltipEnterActionDone = () =>
                {
                    enterAction.Done -= tooltipEnterActionDone;

                    // If the player has already picked by the time the tooltip finishes, the glow
                    // is skipped.
                    if( _choice == null )
                        unselected.ToState( "glow" );
                };
            enterAction.Done += tooltipEnterActionDone;

            _tooltip.ToState( "show_text" );
            // Picks stay blocked until the picture finishes opening.
            await _picture.ToStateAsync("open");

            _chef.ToState("round");
            SetTouchable(unselected, true);
        }

        private async Task ShowFinishAnimation(RoundDto dto)
        {
            // Pizza counts as a win; every other ending result is shown as a loss.
            var stateName = dto.PickResult.WinType == WinType.Pizza ? "show_win" : "show_lose";

            _steps[dto.NextRoundId].ToState("active");
            await _pizza.ToStateAsync("anim");

            await _tooltip.ToStateAsync(stateName);

            // Reveals the amounts of every item, picked or not, before dimming them by their win
            // type.
            _items.ChangeText(dto.AllResults.Select(p => p.Amount));
            await _items.ToStateAsync(dto.AllResults.Select(p => ToItemDimmedStateName(p.WinType)), "up");

            await Scene.WaitAsync(DelayDuration);

            _sounds.ChefSound.ToState("stop");
        }

        private async Task ProcessWinPoints(RoundDto dto, SceneObject selectedObject)
        {
            selectedObject.ChangeText(dto.PickResult.Amount);

            _sounds.ItemSound.ToState("win");
            _sounds.ChefSound.ToState("play");
            _chef.ToState("win");

            await selectedObject.ToStateAsync("win");

            _cash.ToState("fly");
            _cash.ChangeText(dto.PickResult.Amount);
            // The cash label flies from the picked item to the total-win counter before the new
            // total is shown.
            await _cash.MoveAsync(_totalWin, MoveDuration, selectedObject);
            _cash.ToState();

            _totalWin.ChangeText(dto.TotalWin);
            _totalWin.ToState("totalwin_anim");
            _sounds.TotalWinSound.ToState("play");
        }

        private async Task ProcessPizza(RoundDto dto, SceneObject selectedObject)
        {
            _sounds.ItemSound.ToState("win_big");
            _chef.ToState("win");

            await selectedObject.ToStateAsync("win_big");

            _fly.ToState("pizza");
            // The pizza flies to the next round's panel rather than to the total.
            await _fly.MoveAsync(_steps[dto.NextRoundId], MoveDuration, selectedObject);
            _fly.ToState();
        }

        protected virtual async Task ProcessMouse(RoundDto dto, SceneObject selectedObject)
        {
            selectedObject.ChangeText(dto.PickResult.Amount);

            await selectedObject.ToStateAsync(LoseItemStateName);

            _fly.ToState(LoseFlyStateName);
            _cash.ToState("fly");
            _fly.ChangeText(dto.PickResult.Amount);
            _cash.ChangeText(dto.PickResult.Amount);

            // Not awaited, so the cash flight runs alongside the fly's flight; both reset once the
            // fly arrives.
            _cash.Move(_totalWin, MoveDuration, selectedObject);
            await _fly.MoveAsync(_steps[dto.NextRoundId], MoveDuration, selectedObject);

            _fly.ToState();
            _cash.ToState();

            _totalWin.ChangeText(dto.TotalWin);
            _totalWin.ToState("totalwin_anim");
            _sounds.TotalWinSound.ToState("play");
        }

        private void SetTouchable(System.Collections.Generic.IEnumerable<AbstractButton> unselected, bool isTouchable)
        {
            foreach (var button in unselected)
            {
                button.IsTouchable = isTouchable;
            }
        }

        /// <summary>
        /// Maps each item's result to its dimmed reveal state; non-cash, non-pizza results get the
        /// losing dim.
        /// </summary>
        protected virtual FastString ToItemDimmedStateName(WinType winType)
        {
            switch (winType)
            {
                case WinType.Cash:
                    return "dim";

                case WinType.Pizza:
                    return "dim_big";

                default:
                    return "dim_lose";
            }
        }
    }
}
