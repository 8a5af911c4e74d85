/*
 * Runs a bonus round in which the player picks one of five judges per turn, and a winning pick
 * makes a dog jump along a row of 17 waypoints. Start stores the intro data, and Init and
 * OnInitialize read it to set up the round; OnInitialize picks the dog object from _breedType as
 * it stands when it runs. WaitForResult loops through these steps: enable the judges, await a
 * pick, send it to the processor, then animate the returned RoundDto in HandlePick. The loop ends
 * when the DTO reports game over, and its WinType picks the final confetti.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class CompetitionRound : BaseRound
    {
        #region Nested objects

        private JudgeItem[] _judges;
        private WaypointItem[] _waypoints;
        private DogItem _dog;

        private SceneObject _bigWin;
        private SceneObject _popup;
        private SceneObject _confetti;

        private SceneObject _soundBg;
        private SceneObject _soundWelcome;
        private SceneObject _soundWaypoint;
        private SceneObject _soundClick;
        private SceneObject _soundWin;
        private SceneObject _soundLose;
        private SceneObject _soundJump;
        private SceneObject _soundBigWin;
        private SceneObject _soundBigLose;

        #endregion

        #region Private fields

        /// <summary>
        /// Comes from IntroResult. It picks both the dog scene object and the jump sound state.
        /// </summary>
        private int _breedType;
        /// <summary>
        /// Holds one point value per waypoint. SetPoints also shows the last entry as the big-win
        /// text.
        /// </summary>
        private int[] _values;
        private int _multiplier;

        #endregion

        #region Constants

        /// <summary>
        /// Waypoint indices run 0 to 16, so position 17 has no waypoint to highlight.
        /// </summary>
        private const int LastWaypointPosition = 17;
        private const int JudgesCount = 5;
        private const int WaypointsCount = 17;

        #endregion

        protected override string ScenePath
        {
            get { return "bonus/round0/scene.object"; }
        }

        #region Overrides of BaseRound

        protected override void OnInitialize()
        {
            // The order of this array is the index the processor's UserSelection and Values refer
            // to.
            _judges = Scene.Select<Evtero.SceneV2.Widgets.Button>("item_{0}", JudgesCount).Select(button => new JudgeItem(button)).ToArray();
            _waypoints = Scene.Select<SceneObject>("waypoint_{0}", WaypointsCount).Select(obj => new WaypointItem(obj)).ToArray();
            _dog = new DogItem(Scene.ById(string.Format("breed_{0}", _breedType)));

            _bigWin = Scene.ById("txt_Bigwin");
            _popup = Scene.ById("popup");
            _confetti = Scene.ById("confetti");

            _soundBg = Scene.ById("sound_bg");
            _soundWelcome = Scene.ById("sound_pick");
            _soundWaypoint = Scene.ById("sound_waypoint");
            _soundClick = Scene.ById("sound_click");
            _soundWin = Scene.ById("sound_win");
            _soundLose = Scene.ById("sound_lose");
            _soundJump = Scene.ById("sound_jump");
            _soundBigWin = Scene.ById("sound_Bigwin");
            _soundBigLose = Scene.ById("sound_Biglose");
        }

        protected override void Init()
        {
            PlaySound(_soundBg);

            SetPoints(_values);

            // A multiplier of 3 gives "X3".
            Scene.ById(_popup, "txt_multiplier").ChangeText(string.Format("X{0}", _multiplier));
            _dog.Default();
        }

        public override void Start(object parameters = null)
        {
            // Without parameters, the fields keep their earlier or default values.
            if (parameters == null)
                return;

            var result = (IntroResult)parameters;
            _values = result.Waypoints;
            _multiplier = result.Multiplier;
            _breedType = result.BreedType;
        }
        public override void End()
        {
            StateHelpers.ToState(_soundBg, "off");
        }
        public async override Task<object> WaitForResult(Processor processor)
        {
            bool isGameOver = false;
            RoundDto dto = null;
            var converter = new RoundConverter();
            // Built once over all judge buttons and reused on every turn of the loop.
            var selection = new Selection(_judges.Select(j => j.Item));

            // Judges stay untouchable during the welcome popup, so no pick can start before it
            // ends.
            MakeAllJudgesUntouchable();
            PlaySound(_soundWelcome);
            await ShowPopup(true);

            while (!isGameOver)
            {
                // Judges are re-enabled at the top of every turn, after the previous pick's
                // animations have finished.
                MakeAllJudgesTouchable();

                SelectionResult result = await selection.SelectionResult();
                selection.Unsubscribe();
                PlaySound(_soundClick);

                dto = await processor.Process<RoundDto>(result, converter);
                // The loop runs at least once, so dto is never null after it; the last DTO
                // supplies WinType.
                isGameOver = dto.IsGameOver;

                await HandlePick(dto);
            }

            await ShowConfettiWithSound(dto.WinType);
            return dto.WinType;
        }

        private async Task HandlePick(RoundDto dto)
        {
            SetJudgesParameters(dto.Values, dto.UserSelection);

            // The sound is chosen from the DTO's IsWin before any animation starts.
            PlaySound(dto.IsWin ? _soundWin : _soundLose);

            // The picked judge rises first, then the others rise while the dog jumps.
            await _judges[dto.UserSelection].Up();

            List<Task> tasks = new List<Task>();
            tasks.Add(RaiseUnselectedNameplates(dto.UserSelection));
            // The dog moves only on a win, by the value at the picked judge's index.
            if (dto.IsWin)
                tasks.Add(ProcessJumping(dto.Values[dto.UserSelection]));

            await Task.WhenAll(tasks);
            // On the final pick, nameplates stay raised and no popup is shown.
            if (dto.IsGameOver)
                return;

            await Task.WhenAll(DropAllNameplates(), ShowPopup(false));
        }

        private async Task RaiseUnselectedNameplates(int selection)
        {
            List<Task> tasks = new List<Task>();
            for (int i = 0; i < _judges.Length; i++)
            {
                if (i == selection) continue;
                tasks.Add(_judges[i].Up());
            }
            await Task.WhenAll(tasks);

            // Runs only after every other judge has risen, and includes the picked one.
            for (int i = 0; i < _judges.Length; i++)
            {
                _judges[i].Static();
            }
        }

        private async Task DropAllNameplates()
        {
            List<Task> tasks = new List<Task>();
            for (int i = 0; i < _judges.Length; i++)
            {
                tasks.Add(_judges[i].Down());
            }
            await Task.WhenAll(tasks);

            // Judges go back to default only after all the drop animations have finished.
            RestoreJudgesState();
        }

        private async Task ProcessJumping(int numJumps)
        {
            // The current waypoint fades before the dog leaves it.
            await WaypointsToDefault();

            await ProcessDog(numJumps);

            // The new waypoint is highlighted only if the dog stopped short of index 17.
            if (_dog.DogPosition < LastWaypointPosition)
                await ProcessWaypoints();
        }

        private async Task ProcessDog(int numJumps)
        {
            await _dog.Up();

            for (int i = 0; i < numJumps; i++)
            {
                // Once the dog passes LastWaypointPosition, the remaining iterations play no sound
                // and do nothing.
                if (_dog.DogPosition <= LastWaypointPosition)
                {
                    PlaySoundJump();
                    await _dog.Jump();
                }
            }

            await _dog.Sit();
            _dog.Static();
        }

        private async Task ProcessWaypoints()
        {
            PlaySound(_soundWaypoint);
            await _waypoints[_dog.DogPosition].ActiveState();
        }

        public async override Task OnRestore(DtoBase dto)
        {
            MakeAllJudgesUntouchable();

            var restoreDto = (RestoreDto)dto;
            if (restoreDto.SelectedValues.Any())
            {
                // IndexOf finds the first match, so with duplicate values the dog sits at the
                // earliest matching index.
                int restoreSelection = Array.IndexOf(restoreDto.Values, restoreDto.SelectedValues.Last());
                DogSitAtPosition(restoreSelection);
                await _waypoints[_dog.DogPosition].ActiveState();
            }

            MakeAllJudgesTouchable();
        }

        #endregion

        #region Private methods

        private void SetPoints(int[] points)
        {
            // points must have at least as many entries as there are waypoints.
            for (int i = 0; i < _waypoints.Length; i++)
            {
                _waypoints[i].SetPoints(points[i]);
            }

            _bigWin.ChangeText(points.Last());
        }

        private void SetJudgesParameters(int[] scores, int selection)
        {
            for (int i = 0; i < _judges.Length; i++)
            {
                // scores must have an entry for every judge. Only the judge at selection gets
                // true.
                _judges[i].SetParameters(scores[i], i == selection);
            }
        }

        private void RestoreJudgesState()
        {
            for (int i = 0; i < _judges.Length; i++)
            {

                _judges[i].Default();
            }
        }

        private void DogSitAtPosition(int dogPosition)
        {
            _dog.SetPosition(dogPosition);
            _dog.Static();
        }

        private async Task ShowPopup(bool atStart)
        {
            // Convert.ToInt32(!atStart) gives "active_0" for the opening popup and "active_1"
            // between picks. The popup returns to "default" after the animation.
            await _popup.ToStateAsync(string.Format("active_{0}", Convert.ToInt32(!atStart)));
            _popup.ToState("default");
        }

        private Task ShowConfettiWithSound(WinType winType)
        {
            // Any WinType other than BigWin gets the lose sound and the lose confetti.
            PlaySound(winType == WinType.BigWin ? _soundBigWin: _soundBigLose);
            return _confetti.ToStateAsync(winType == WinType.BigWin ? "win" : "lose");
        }

        private async Task WaypointsToDefault()
        {
            // A negative position means the dog is not on any waypoint yet, so there is nothing to
            // fade.
            if (_dog.DogPosition >= 0)
            {
                await _waypoints[_dog.DogPosition].FadeState();
                _waypoints[_dog.DogPosition].DefaultState();
            }
        }

        #endregion

        #region Invisible judges control

        private void MakeAllJudgesUntouchable()
        {
            for (int i = 0; i < _judges.Count(); i++)
            {
                _judges[i].Item.IsTouchable = false;
            }
        }

        private void MakeAllJudgesTouchable()
        {
            for (int i = 0; i < _judges.Count(); i++)
            {
                _judges[i].Item.IsTouchable = true;
            }
        }

        #endregion

        #region Sound stuff

        private void PlaySound(SceneObject sound)
        {
            // Switching to "off" first restarts a sound that is already playing.
            sound.ToState("off");
            sound.ToState("play");
        }

        private void PlaySoundJump()
        {
            _soundJump.ToState("off");
            // The jump sound state depends on the breed; breed 2 gives "dog_2".
            _soundJump.ToState(string.Format("dog_{0}", _breedType));
        }

        #endregion  
    }
}
