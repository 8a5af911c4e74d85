using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.MiniGame21.Rounds.Round2;

namespace BRITEVEX.Machines.MiniGames.MiniGame21.Rounds {
	internal class BackgroundRound : SceneBase {

		#region Properties

		protected override string ScenePath => "bonus/round0/scene.object";

		#endregion

		#region Varibles

		private SceneObject _itemHolder0;
		private SceneObject _background;
		private SceneObject _instructionScreen;
		private SceneObject _instructionScreenHolder;
		private SceneObject _totalWin;
		private SceneObject _bgSound;

		// For only play background sound once, because this scene exist along with the Game
		private bool _isBgSoundPlaying = false;

		#endregion

		#region Init
		protected override void OnInitialize ()
		{
			_itemHolder0	= Scene.ById("itemHolder_0");
			_background		= Scene.ById("bg");
			_instructionScreen		= Scene.ById("instruction_screen");
			_instructionScreenHolder = Scene.ById ("box_bottom");
			_totalWin		= Scene.ById("total_win");
			_bgSound		= Scene.ById("bg_sound");
            _isBgSoundPlaying = false;
		}

		protected override void Init() {
			ChangeTotalWinText (0);
			_instructionScreen.ToState ($"map_line{0}");
			_background.ToState ($"round_{0}_static");
		}

		#endregion

		#region Methods

		public void OnRestore(Restore21Dto dto)
		{
            long singleGameWin = dto.TotalWin - dto.LevelAmount;
            ChangeTotalWinText (singleGameWin);

			// The background will be replaced when save/restore as this scene already initialized when we init the first round, then it don't need to load again
			if (dto.CurrentRound > 0) {
				int targetIndex = dto.CurrentRound-1;
				_instructionScreen.ToState ($"map_line{targetIndex}");
				_background.ToState ($"round_{targetIndex}_static");
			}

            // For restore round 2 and 3
            if (dto.CurrentRound == 2 || dto.CurrentRound == 3)
            {
                // Set flying animal played
                string roundFlyingAnimalName = $"flyanimal{dto.CurrentRound}";
                SceneObject flyAnimalScene = Scene.ById(roundFlyingAnimalName);
                flyAnimalScene.ToState("play");
            }
		}

        public void AddRound(SubRound round)
        {
            // Add scene
            if (round != null)
            {
                _itemHolder0.AddChildWithId(round.Scene, round.RoundId);
                PlayBackgroundSoundForRound(round.RoundId);
            }
        }

		public void RemoveRound(SubRound round)
		{
            if (round != null)
			{
				round.HideRound ();
                _itemHolder0.RemoveChildById(round.RoundId);
			}
		}

		public void ChangeTotalWinText(long value)
		{
			_totalWin.ChangeText(value);
		}

		// To change instruction panel
		public void ChangeInstructionScreen(int nextRoundIndex)
		{
			string state = $"map_line{nextRoundIndex}";
			_instructionScreen.ToState (state);
        }

		// To move background
		public async Task MoveBackgroundToNextRound(int fromCurrentRoundIndex, int toNextRoundIndex)
		{
			var fromState = $"round_{fromCurrentRoundIndex}_move";
			var toState = $"round_{toNextRoundIndex}_static";

            await _background.ToStateAsync(fromState);
            _background.ToState(toState);
        }

		// To wait for current round end
		public async Task WaitForNextRound(int delay)
		{
			await Scene.WaitAsync (delay);
		}

        #endregion

        #region Sound
        public void PlayBackgroundSoundForRound(string roundId)
        {
            // Sound background: only played once
            // The background sound not played completly if play on next/current round True --> rule 03
            // Only play background sound for round 03 when round 03 init
            if (!_isBgSoundPlaying || roundId.Equals("round3"))
            {
                _isBgSoundPlaying = true;
                _bgSound.ToState("default");        // A trick to restart sound
                _bgSound.ToState(roundId);
            }
        }

        public void TurnOffBackgroundMusic()
        {
            _bgSound.ToState("default");       // Turn off sound
        }

        #endregion

    }
}
