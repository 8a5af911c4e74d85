/*
 * Runs the breed-pick intro round: the player chooses one of the breed buttons, the choice goes
 * through the processor, and the returned multipliers are shown with the chosen button animated as
 * a win and the rest dimmed. The resulting breed type, multiplier and waypoint icons go back to
 * the caller. OnRestore replays the same reveal from saved data without asking for a pick. Scene
 * objects are looked up once in OnInitialize and reused by the later calls.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class IntroRound : BaseRound
    {
        private BreedItem[] _breeds;
        private SceneObject _glow;
        private SceneObject _timer;
        private SceneObject _soundBg;
        private SceneObject _soundWelcome;

        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // Each button's position in the selected sequence becomes its BreedType, so the first
            // button is breed 0.
            _breeds = Scene.Select<Button>("item_{0}", 5)
                .Select((button, count) => new {count, button})
                .Select(item => new BreedItem(item.button, item.count))
                .ToArray();

            _glow = Scene.ById("glow");
            _timer = Scene.ById("timer");
            _soundBg = Scene.ById("sound_bg");
            _soundWelcome = Scene.ById("sound_welcome");
        }

        protected override void Init()
        {
            _soundBg.ToState("play");
        }

        public override async Task<object> WaitForResult(Processor processor)
        {
            var converter = new RoundConverter();

            var selection = new Selection(_breeds.Select(b => b.BreedButton));

            // Buttons stay untouchable until the glow animation ends, so no pick can be made
            // during the welcome.
            await PrepareForPick();

            var userSelection = await selection.SelectionResult();
            var dto = await processor.Process<RoundDto>(userSelection, converter);

            await ProcessAnimations(dto.Values, dto.UserSelection);

            // BreedType is read by using dto.UserSelection as an index into the breeds.
            return new IntroResult
            {
                BreedType = _breeds[dto.UserSelection].BreedType,
                Multiplier = dto.Multiplier,
                Waypoints = dto.Icons
            };
        }

        public override async Task OnRestore(DtoBase dto)
        {
            var restoreDto = (RestoreDto) dto;
            // The saved BreedType is used as the index of the winning button.
            await ProcessAnimations(restoreDto.Values, restoreDto.BreedType);
        }

        public override void Start(object parameters = null)
        {
        }

        public override void End()
        {
            _soundBg.ToState("off");
        }

        private async Task PrepareForPick()
        {
            MakeAllBreedsUntouchable();
            PlaySoundWelcome();
            await _glow.ToStateAsync("play");
            MakeAllDogsTouchable();
        }

        private async Task ProcessAnimations(int[] multipliers, int selection)
        {
            SetValues(multipliers);
            // Win and dim run together; the dims wait for the timer state to finish, so the other
            // buttons dim only after that delay.
            await Task.WhenAll(ProcessWinAnimation(selection), ProcessDimAnimations(selection));
        }

        private Task ProcessWinAnimation(int index)
        {
            return _breeds[index].Win();
        }

        private async Task ProcessDimAnimations(int index)
        {
            await WaitForWinAppearance();

            for (int i = 0; i < _breeds.Length; i++)
            {
                if (index != i)
                    _breeds[i].Dim();
            }
        }

        private void SetValues(int[] values)
        {
            for (var index = 0; index < values.Length; index++)
                _breeds[index].SetValue(values[index]);
        }

        private Task WaitForWinAppearance()
        {
            // Resetting to default first lets the timer state play again from the start on each
            // call.
            _timer.ToState("default");
            return _timer.ToStateAsync("timer");
        }

        private void MakeAllBreedsUntouchable()
        {
            for (int i = 0; i < _breeds.Count(); i++)
                _breeds[i].BreedButton.IsTouchable = false;
        }

        private void MakeAllDogsTouchable()
        {
            for (int i = 0; i < _breeds.Count(); i++)
                _breeds[i].BreedButton.IsTouchable = true;
        }

        private void PlaySoundWelcome()
        {
            // Switching off before play restarts the welcome sound instead of leaving it in an
            // already-playing state.
            _soundWelcome.ToState("off");
            _soundWelcome.ToState("play");
        }
    }
}
