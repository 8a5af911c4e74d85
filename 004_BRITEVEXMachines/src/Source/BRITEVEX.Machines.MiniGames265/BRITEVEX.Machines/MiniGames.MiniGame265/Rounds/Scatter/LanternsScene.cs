/*
 * Runs a pick game over twelve lantern buttons and returns the free spins won. Play waits for a
 * selection, sends each new one through the processor and updates the pick and free-spin counters
 * and that lantern's look from the returned dto, repeating until the dto is marked last. It then
 * shows the unpicked lanterns in a dimmed state, pauses, stops the sound and returns the free-spin
 * total. Complete turns a zero total into null. Start and Restore seed the counters from a restore
 * response first, and Restore also re-shows lanterns already revealed. The _picked array is shared
 * between Play and SetLantern.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds.Scatter
{
	internal class LanternsScene : SceneBase, ICompletion<int?>
	{
		/// <summary>
		/// Pause passed to Scene.WaitAsync after the final reveal and before the sound is stopped.
		/// </summary>
		private const float Delay = 1750f;

		/// <summary>
		/// One flag per lantern position, 0 to 11, set by Play and SetLantern; a set flag makes
		/// Play ignore that lantern and leaves it out of the dimmed reveal.
		/// </summary>
		private readonly bool[] _picked = new bool[12];
		private SelectionItem[] _lanterns;
		private SceneObject _picksText;
		private SceneObject _freeSpinsText;
		private SceneObject _sound;
		private int _picks;
		private int _freeSpins;

		public LanternsConverter Converter;
		protected override string ScenePath => "bonus/scatter/scene.object";

		#region Properties

		private int PicksText
		{
			set { _picksText.ChangeText(value); }
		}

		private int FreeSpinsText
		{
			set { _freeSpinsText.ChangeText(value); }
		}

		#endregion

		protected override void OnInitialize()
		{
			_lanterns = PatternNodeSelector.Select<Button>(Scene, "item{0}", 12).Select(b => new SelectionItem(b)).ToArray();
			_picksText = Scene.ById<TextSceneObject>("picks_txt");
			_freeSpinsText = Scene.ById<TextSceneObject>("fs_txt");
			_sound = Scene.ById<SceneObject>("sound");
		}

#region Methods
		public void StopSound()
		{
			_sound.ToState("stop");
		}

		public async Task<int> Play(Processor processor)
		{
			var converter = new LanternsConverter();
			var selection = new Selection(_lanterns.Select(l => l.Item));
			var dto = new LanternsDto();
			do
			{
				var result = await selection.SelectionResult();
				//check picked
				if (_picked[result.SelectedIndex])
				{
					// In a do-while, continue jumps to the Last check, so the loop waits again
					// using the previous dto's flag.
					continue;
				}
				dto = await processor.Process(result, converter);
				_picked[dto.Lantern] = true;
				var lantern = _lanterns[result.SelectedIndex];
				// Each pick costs one and a picks lantern adds its amount: with 3 picks, revealing
				// 2 extra picks gives 3 - 1 + 2 = 4.
				_picks -= 1;
				switch (dto.Type)
				{
					case LanternType.Picks:
						_picks += dto.Amount;
						PicksText = _picks;
						lantern.SetAmount(dto.Amount);
						await lantern.ChangeStateAsync("win_picks");
						break;
					case LanternType.FreeSpins:
						PicksText = _picks;
						_freeSpins += dto.Amount;
						lantern.SetAmount(dto.Amount);
						await lantern.ChangeStateAsync("win_fs");
						FreeSpinsText = _freeSpins;
						break;
				}
			} while (!dto.Last);
			selection.Unsubscribe();
			//dim final lanterns
			int index;

			// Scans from the end for the highest unpicked index; if every lantern is picked the
			// loop ends with index at -1.
			for (index = _picked.Length - 1; index >= 0; index--)
			{
				if (!_picked[index])
				{
					break;
				}
			}
			// Lanterns below this index are dimmed without waiting, and only this last one is
			// awaited. With 9 and 11 picked, length is 10, so 0 to 8 are dimmed, then 10 is
			// awaited. With all picked, length is -1 and nothing is dimmed.
			var length = index;
			for (index = 0; index < length; index++)
			{
				if (!_picked[index])
				{
					//lanterns
					_lanterns[index].SetAmount(dto.Icons[index]);
					_lanterns[index].ChangeState(dto.Types[index] == LanternType.Picks ? "dim_picks" : "dim_fs");
				}
			}
			if (length >= 0)
			{
				_lanterns[length].SetAmount(dto.Icons[length]);
				await _lanterns[length].ChangeStateAsync(dto.Types[length] == LanternType.Picks ? "dim_picks" : "dim_fs");
			}
			#endregion
			await Scene.WaitAsync(Delay);
			_sound.ToState("stop");
			return _freeSpins;
		}

		public async Task<int?> Complete(Processor processor)
		{
			var freeSpins = await Play(processor);
			// A zero total becomes null.
			return freeSpins > 0 ? freeSpins : (int?) null;
		}

		public void SetLantern(int index, int amount, LanternType type)
		{
			// Marking the lantern keeps Play from sending it to the processor again after a
			// restore.
			_picked[index] = true;
			var lantern = _lanterns[index];
			lantern.SetAmount(amount);
			lantern.ChangeState(type == LanternType.Picks ? "win_picks" : "win_fs");
		}

		public void Start(Processor processor)
		{
			var dto = processor.ProcessRestore(new LanternsInitConverter());
			Start(dto);
		}

		public void Restore(Processor processor)
		{
			// The cast expects a LanternsRestoreDto; Lanterns, Icons and Types are read as
			// parallel arrays, with Icons setting the count.
			var dto = (LanternsRestoreDto) processor.ProcessRestore(new LanternsInitConverter());
			for (var index = 0; index < dto.Icons.Length; index++)
			{
				SetLantern(dto.Lanterns[index], dto.Icons[index], dto.Types[index]);
			}
			Start(dto);
		}

		/// <summary>
		/// Sets each counter and its text together, so the screen matches the values Play starts
		/// from.
		/// </summary>
		private void Start(LanternsInitDto dto)
		{
			_picks = dto.Picks;
			PicksText = _picks;
			_freeSpins = dto.FreeSpins;
			FreeSpinsText = _freeSpins;
		}
	}
}
