/*
 * Runs one pick-one-of-four round on a scene. On initialize it binds four "item_N" buttons and the
 * sound, animal and arrow objects by id. WaitForResult waits for the player's pick, plays the
 * click sound and sends the choice to the processor. It then flags a big win and passes the picked
 * item to the subclass's win or lose animation, chosen by LevelAmount. OnRestore replays the win
 * animation for a stored pick with every item locked. The helpers derive dim states and animal
 * positions from the dto's Icons array, where a zero entry marks a losing icon.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds
{
	abstract class BaseSubRound : SceneBase
	{
		protected readonly string _path;
		string _roundId;
		protected int _multiplier;
		protected SelectionItem[] _items;
		protected SceneObject _clickSound;
		protected SceneObject _winSound;
		protected SceneObject _loseSound;
		protected SceneObject _animalsContainer;
		protected SceneObject _animalStatic;
		protected SceneObject _animalContainer0;
		protected SceneObject _arrowsContainer;
		
		protected BaseSubRound(string path, string roundId, int multiplier)
		{
			_path = path;
			_roundId = roundId;
			_multiplier = multiplier;
		}

		protected override string ScenePath
		{
			get { return _path; }
		}

		public string RoundId
		{
			get { return _roundId; }
		}

		protected override void OnInitialize()
		{
			// Items are kept in pattern order, so _items[n] is the button named "item_n";
			// OnRestore relies on this when it indexes by UserSelection.
			_items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 4)
				.Select(btn => new SelectionItem(btn)).ToArray();
			_clickSound = Scene.ById("click_sound");
			_winSound = Scene.ById("win_sound");
			_loseSound = Scene.ById("lose_sound");
			_animalsContainer = Scene.ById("animals");
			_animalStatic = Scene.ById("animal_static");
			_animalContainer0 = Scene.ById("animal_container" + 0);
			_arrowsContainer = Scene.ById("arrows");
		}

		protected void MakeAllItemsUntachable()
		{
			foreach (var selItem in _items)
				selItem.Item.IsTouchable = false;
		}

		public virtual async Task OnRestore(Restore32Dto dto)
		{
			MakeAllItemsUntachable();
			// UserSelection must be a valid index into _items, which holds four items.
			var selectedItem = _items[dto.UserSelection];
			await ProccessWinAnimation(selectedItem.Item, dto);
		}

		public virtual async Task<MiniGame32Dto> WaitForResult(Processor processor)
		{
            var selection = new Selection(_items.Select(b => b.Item));

            var choice = await selection.SelectionResult();
            // The selection is released as soon as a choice arrives, before the click sound and
            // processing.
            selection.Unsubscribe();
            PlayClickSound();
            var proccesOutputDto = await processor.Process<MiniGame32Dto>(choice, new MiniGame32Converter());

			// The flag is written onto the processed dto before the animations run, so they and
			// the caller can both read it.
			proccesOutputDto.IsBigWin = IsBigWin(proccesOutputDto);

			var selectedItem = _items.FirstOrDefault(f=>f.Item == choice.SelectedObject);
			// Only a positive LevelAmount counts as a win; zero or a negative amount takes the
			// lose path.
			if (proccesOutputDto.LevelAmount > 0)
			{
				await ProccessWinAnimation(selectedItem.Item, proccesOutputDto);
			}
			else
			{
				await ProccessLoseAnimation(selectedItem.Item, proccesOutputDto);
			}
			

			return proccesOutputDto;
		}

		public virtual async Task ProccessDimAnimation(MiniGame32Dto dto)
		{
			// Every item except the player's is dimmed. A positive icon shows its value divided by
			// _multiplier using integer division, so an icon of 30 with multiplier 3 shows 10.
			for (int i = 0; i < dto.Icons.Length; i++)
			{
				if (i != dto.UserSelection)
				{
					string itemName = string.Format("item_{0}", i);
					if (dto.Icons[i] > 0)
					{
						var item = Scene.ById(itemName);
						var resultText = item.ById("result_mc_dim");
						resultText.ChangeText(dto.Icons[i] / _multiplier);
						item.ToState("dim_win");
					}
					else
					{
						var item = Scene.ById(itemName);
						item.ToState("dim_lose");
					}
				}
			}
		}

		public void HideRound()
		{
			_animalsContainer.ToState("hide_game");
		}

		protected bool IsBigWin(MiniGame32Dto dto)
		{
			// Only BonusFinishType 2 counts as a big win.
			return dto.BonusFinishType == 2;
		}

		protected void PlayClickSound()
		{
			// Going to "default" first resets the sound, so each call restarts playback.
			_clickSound.ToState("default");
			_clickSound.ToState("play");
		}

		protected async void HideArrows()
		{
			_arrowsContainer.ToState("off");
			await Scene.WaitAsync(10f);
		}

		protected void StopCorssesShiningAnimation(MiniGame32Dto dto)
		{
			// Only the items the player did not pick are returned to the "static" state.
			for (int i = 0; i < dto.Icons.Length; i++)
			{
				if (i != dto.UserSelection)
				{
					string itemName = string.Format("item_{0}", i); 
					var item = Scene.ById(itemName);
					item.ToState("static");
				}
			}
		}
		protected void PlayWinSound()
		{
			_winSound.ToState("default");
			_winSound.ToState("play");
		}
		protected void PlayLoseSound()
		{
			_loseSound.ToState("default");
			_loseSound.ToState("play");
		}

		/// <summary>
		/// Builds one state name per zero icon, for example Icons {5,0,3,0} with pattern "lose"
		/// gives {"lose1","lose3"}.
		/// </summary>
		protected string[] GetAnimalsStates(MiniGame32Dto dto, string statePattern)
		{
			var animalStates = new System.Collections.Generic.List<string>();
			for (int i = 0; i < dto.Icons.Length; i++)
			{
				if (dto.Icons[i] == 0)
				{
					var item = statePattern + i;
					animalStates.Add(item);
				}
			}
			return animalStates.ToArray();
		}

		/// <summary>
		/// Returns the indices of zero icons, so Icons {5,0,3,0} gives {1,3}.
		/// </summary>
		protected int[] GetAnimalsLosePositions(MiniGame32Dto dto)
		{
			var loseIconsPositions = new System.Collections.Generic.List<int>();
			for (int i = 0; i < dto.Icons.Length; i++)
			{
				if (dto.Icons[i] == 0)
				{
					loseIconsPositions.Add(i);
				}
			}
			return loseIconsPositions.ToArray();
		}

		/// <summary>
		/// For each row up to the smaller of the lose-position count and rowCount, every cell
		/// except the one equal to that row's lose position is set to -1 in the caller's array. The
		/// matching cell's value goes into the result. Rows without a match, or past the lose
		/// count, stay 0 in the result.
		/// </summary>
		protected int[] GetAnimalsPositionsWithoutCollisions(int[,] animalsArray, int[] loseIconsPositions, int rowCount, int colCount)
		{
			int[] animalsWithoutCollisions = new int[rowCount];
			for (int i = 0; i < loseIconsPositions.Length && i < rowCount; i++)
			{
				for (int j = 0; j < colCount; j++)
				{
					var animalPosition = animalsArray[i, j];
					if (animalPosition != loseIconsPositions[i])
					{
						animalsArray[i, j] = -1;
					}
					else
					{
						animalsWithoutCollisions[i] = animalsArray[i, j];
					}
				}
			}
			return animalsWithoutCollisions;
		}
		protected virtual void StartAnimalsWinAnimation(string[] animalsStates)
		{
			// Only the first state is used, so an empty array throws IndexOutOfRangeException.
			_animalContainer0.ToState(animalsStates[0]);
		}

		protected virtual string[] GetAnimalsStateName(MiniGame32Dto dto)
		{
			// Uses the first losing position only. With Icons {5,0,3,0} a pick of 1 gives
			// {"loose1"} and a pick of 2 gives {"win1"}. With no zero icon the result is empty.
			return GetAnimalsLosePositions(dto).Take(1)
				.Select(position => position == dto.UserSelection ? $"loose{position}" : $"win{position}")
				.ToArray();
		}

		protected abstract Task ProccessWinAnimation(SceneObject selectedItem, MiniGame32Dto dto);

		protected abstract Task ProccessLoseAnimation(SceneObject selectedItem, MiniGame32Dto dto);
	}
}
