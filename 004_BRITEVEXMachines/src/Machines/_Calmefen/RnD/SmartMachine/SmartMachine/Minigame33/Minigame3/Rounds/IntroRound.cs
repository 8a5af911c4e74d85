/*
 * Runs the intro bonus round, where the player picks one of five decade buttons. OnInitialize
 * builds the decade items. WaitForResult waits for a pick, sends it to the processor through a
 * RoundConverter, plays the reveal and returns the picked multiplier and band type. OnRestore
 * replays the same reveal from saved round data without waiting for input. The reveal disables all
 * buttons, labels them with their icon values, plays the win and the dims, waits on a timer and
 * then stops the background sound.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using Processor = BRITEVEX.Machines.MiniGames.Infra.Processor;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    public class IntroRound : BaseRound
    {
        private DecadeItem[] _decades;
        private SceneObject _timerDim;
        private SceneObject _soundMultiplier;
        private SceneObject _soundBg;
        protected override string ScenePath => "bonus/intro/scene.object";

        protected override void OnInitialize()
        {
            // Index i from Range(0, 5) is cast straight to BandType, so item_i, BandType value i
            // and click_i form one decade.
            _decades = Scene.Select<Button>("item_{0}", Enumerable.Range(0, 5))
                .Select((x, i) => new {x, i})
                .Select(t => new DecadeItem(t.x, (BandType) (byte)t.i, Scene.ById($"click_{t.i}")))
                .ToArray();
            _soundMultiplier = Scene.ById("multiplier");
            _soundBg = Scene.ById("bg_sound");

            _timerDim = Scene.ById("post_dim_timer");
        }

        public override async Task OnRestore(RoundDto[] bandDto, int multiplier = 1)
        {
            // Only the first saved round is replayed, and only when it has icons; otherwise the
            // round neither starts nor animates.
            if (bandDto.Any() && bandDto[0].Icons.Any())
            {
                Start();
                await ProccedAnimation(bandDto[0]);
            }
        }

        public override void Start()
        {
            _soundBg.ToState("play");
        }

        public override void End()
        {
            _soundBg.ToState("off");
        }

        private Task WaitAfterDim()
        {
            _timerDim.ToState("default");
            return _timerDim.ToStateAsync("timer");
        }

        public override async Task<object> WaitForResult(Processor processor, int multiplier)
        {
            var converter = new RoundConverter();
            var selection = new Selection(_decades.Select(b => b.GetButton()));
            var result = await selection.SelectionResult();
            // The selection is unsubscribed before the processor call, so only this first pick is
            // sent on.
            selection.Unsubscribe();
            var itemDto = await processor.Process(result, converter);
            await ProccedAnimation(itemDto);

            return new IntroResult
            {
                Multiplier = itemDto.Icons[itemDto.SelectedIndex],
                BandType = _decades[itemDto.SelectedIndex].RoundType
            };
        }

        private async Task ProccedAnimation(RoundDto itemDto)
        {
            DisableDecades();
            SetText(itemDto.Icons);

            // The multiplier sound plays only when the picked value is above 1.
            if (itemDto.Icons[itemDto.SelectedIndex] > 1)
            {
                _soundMultiplier.ToState("play");
            }
            await PlayWinAnimation(itemDto.SelectedIndex);
            // Dims every other button whose value is above 1, that is, the multipliers that were
            // not picked; with [1,3,1,2,1] and pick 1, only index 3 dims.
            await PlayDimAnimation(itemDto.Icons.Select((s, i) => new {s, i}).Where(t => t.s > 1 && t.i != itemDto.SelectedIndex).Select(t => t.i));
            await WaitAfterDim();
            End();
        }

        private Task PlayWinAnimation(int selectedIndex)
        {
            return _decades[selectedIndex].Win();
        }

        private async Task PlayDimAnimation(IEnumerable<int> icons)
        {
            var list = icons.Select(Dim).ToList();
            await Task.WhenAll(list);
        }

        private void SetText(int[] values)
        {
            // Value i labels decade i, so values may hold at most five entries.
            for (var i = 0; i < values.Count(); i++)
            {
                _decades[i].SetValue(values[i]);
            }
        }

        private void DisableDecades()
        {
            foreach (var decade in _decades)
            {
                decade.Disable();
            }
        }

        private Task Dim(int icon)
        {
            return _decades[icon].Dim();
        }
    }
}
