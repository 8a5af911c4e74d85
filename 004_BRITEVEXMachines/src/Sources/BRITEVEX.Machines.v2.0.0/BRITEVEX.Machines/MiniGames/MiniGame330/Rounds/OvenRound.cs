/*
 * Plays a pick-one-of-three round: the first tap among three item buttons is sent to the processor
 * through OvenRoundConverter, and the reply's multipliers are written on all items. The chosen one
 * flies as the cash object to the total win, which then shows the reply's total; the other items
 * dim, and after a pause the reply is returned. OnInitialize caches the scene objects the other
 * methods use, so it has to run first.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
    internal class OvenRound : BasePizzaRound
    {
        private const int MoveDuration = 750;
        private const float DelayDuration = 3000.0f;

        private Evtero.Scene.SceneObject _totalWin;
        private AbstractButton[] _items;
        private Evtero.Scene.SceneObject _cash;
        private Sounds _sounds;
        private Evtero.Scene.SceneObject _chef;

        protected override string ScenePath
        {
            get { return "bonus/round/round3.object"; }
        }

        internal OvenRound(Sounds sounds)
        {
            _sounds = sounds;
        }

        protected override void OnInitialize()
        {
            _items = Scene.Select<AbstractButton>("item{0}", 3).ToArray();
            _totalWin = Scene.ById("totalwin");
            _cash = Scene.ById("fly_result");
            _chef = Scene.ById("chef2");
        }

        public override void Init(int totalWin)
        {
            _totalWin.ChangeText(totalWin);
        }

        public override void Restore(RestoreDto dto)
        {
            _totalWin.ChangeText(dto.TotalWin);
        }

        public override async Task<RoundDto> WaitForResult(Processor processor)
        {
            _sounds.BgSound.ToState("play");
            var selection = new Selection(_items);
            var converter = new OvenRoundConverter();
            var result = await selection.SelectionResult();
            selection.Unsubscribe();
            var responseDto = await processor.Process<RoundDto>(result, converter);

            // Item i gets Icons[i], so with Icons 2, 5, 10 and a pick at index 1 the items read
            // x2, x5, x10 and the cash reads x5; Icons needs at least three entries.
            for (var i = 0; i < 3; ++i)
            {
                var text = "x" + responseDto.Icons[i];
                _items[i].ChangeText(text);

                if (i == result.SelectedIndex)
                    _cash.ChangeText(text);
            }

            _sounds.ItemSound.ToState("win");
            _chef.ToState("animation");
            await result.SelectedObject.ToStateAsync("win");

            _cash.ToState("fly");

            await _cash.MoveAsync(_totalWin, MoveDuration, result.SelectedObject);

            _cash.ToState("default");

            _totalWin.ChangeText(responseDto.TotalWin);
            _totalWin.ToState("totalwin_anim");

            selection.Unselected.ToState("dim");

            await Scene.WaitAsync(DelayDuration);

            _sounds.BgSound.ToState("stop");

            return responseDto;
        }
    }
}
