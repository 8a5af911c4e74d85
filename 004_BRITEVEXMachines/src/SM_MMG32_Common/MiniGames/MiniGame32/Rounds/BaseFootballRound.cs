/*
 * Drives the outer bonus scene that hosts football sub-rounds by switching named scene objects
 * between states: instruction map line, blackboard text, background and total win, each keyed by a
 * round index. Callers attach and detach sub-round scenes under one holder, and attaching also
 * switches the background sound to the sub-round's id. Callers can also animate the background
 * from one round to the next. OnRestore rebuilds the static view for a resumed game. Every field
 * is filled only in OnInitialize, so the other members rely on it having run.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds
{
    class BaseFootballRound : SceneBase
    {
        // Holder for the sub-round scenes
        private SceneObject _itemHolder0;

        // Background
        private SceneObject _background;

        // Instruction screen
        private SceneObject _instructionScreen;
        private SceneObject _instructionScreenHolder;

        // TotalWin Text screen
        private SceneObject _bigBlackBoard;
        private SceneObject _totalWin;

        // Background Sound
        private SceneObject _bgSound;


        protected override string ScenePath => "bonus/round0/scene.object";
        protected override void OnInitialize()
        {
            // Scene
            string roundNameContainerKey = $"itemHolder_{0}";
            // The key resolves to "itemHolder_0", and this is the only holder looked up.
            _itemHolder0 = Scene.ById(roundNameContainerKey);

            _background = Scene.ById("bg");

            _instructionScreen = Scene.ById("instruction_screen");
            _instructionScreenHolder = Scene.ById("box_bottom");

            _bigBlackBoard = Scene.ById("txt_container");
            _totalWin = Scene.ById("total_win");
            _bgSound = Scene.ById("bg_sound");
        }


        protected override void Init()
        {
            ChangeTotalWinText(0L);
            _instructionScreen.ToState($"map_line{0}");
            _bigBlackBoard.ToState($"txt{0}");
            _background.ToState($"round_{0}_static");
        }

        public void OnRestore(Restore32Dto dto)
        {
            // Initialize game state
            long totalWinInRounds = (dto.TotalWin - dto.LevelAmount) / dto.Multiplier;
            // The shown win removes LevelAmount and divides out Multiplier, with truncating
            // integer division: TotalWin 500, LevelAmount 100 and Multiplier 2 show 200.
            ChangeTotalWinText(totalWinInRounds);

            // Restore last static state
            if (dto.CurrentRound > 1)
            {
                // Round numbers here are offset from the state indices: CurrentRound 3 selects
                // map_line1, txt1 and round_1_static. A CurrentRound of 1 or less leaves the
                // states that Init set.
                var nextRoundIndex = dto.CurrentRound - 2;
                _instructionScreen.ToState($"map_line{nextRoundIndex}");
                _bigBlackBoard.ToState($"txt{nextRoundIndex}");
                _background.ToState($"round_{nextRoundIndex}_static");
            }
        }

        public void AddRound(BaseSubRound round)
        {
            if (round != null)
            {
                // RoundId serves both as the child id and as the sound state name, so RemoveRound
                // finds the child by the same id.
                _itemHolder0.AddChildWithId(round.Scene, round.RoundId);
                PlayBackgroundSoundForRound(round.RoundId);
            }
        }

        public void RemoveRound(BaseSubRound round)
        {
            if (round != null)
            {
                // The round is hidden before it is detached from the holder.
                round.HideRound();
                _itemHolder0.RemoveChildById(round.RoundId);
            }
        }

        public void ChangeTotalWinText(long value)
        {
            _totalWin.ChangeText(value);
        }

        public void HideInstructionScreen()
        {
            // This hides the surrounding box_bottom holder rather than the instruction screen, and
            // nothing here shows it again.
            _instructionScreenHolder.Visible = false;
        }

        public void ChangeInstructionScreen(int nextRoundIndex)
        {
            _instructionScreen.ToState($"map_line{nextRoundIndex}");
        }

        public void ChangeBigBlackBoardText(int nextRoundIndex)
        {
            _bigBlackBoard.ToState($"txt{nextRoundIndex}");
        }

        public async Task MoveBackgroundToNextRound(int fromCurrentRoundIndex, int toNextRoundIndex)
        {
            var fromStaticName = $"round_{fromCurrentRoundIndex}_move";
            var toStaticName = $"round_{toNextRoundIndex}_static";
            
            // This waits for the move animation of the current index, then snaps to the static
            // state of the target: moving from 0 to 1 plays round_0_move, then sets
            // round_1_static.
            await _background.ToStateAsync(fromStaticName);
            _background.ToState(toStaticName);
        }

        public async Task WaitForNextRound(int delay)
        {
            await Scene.WaitAsync(delay);
        }

        private void PlayBackgroundSoundForRound(string roundId)
        {
            // The sound passes through default before the round's state, so each added round
            // enters its sound state from default.
            _bgSound.ToState("default");
            _bgSound.ToState(roundId);
        }

        public void TurnOffBackgroundMusic()
        {
            _bgSound.ToState("default");
        }
    }
}
