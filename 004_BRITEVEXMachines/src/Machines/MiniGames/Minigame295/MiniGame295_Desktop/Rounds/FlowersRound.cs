/*
 * Runs a pick-a-flower bonus round. It binds named scene objects once, sets the pick, multiplier
 * and win counters, and then loops: it waits for a flower choice, sends it to the processor, and
 * plays the animation for the result type it gets back. That type can add points, add picks or
 * raise the multiplier. When picks reach zero, the last result drives the final reveal of all
 * flowers and, if a multiplier was won, a count-up of the total win. OnRestore rebuilds the
 * counters and the already-picked flowers from a saved state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame295.Rounds
{
	public class FlowersRound : SceneBase
	{
		/// <summary>
		/// Scene asset loaded by the base class; every ById lookup below resolves against its
		/// objects.
		/// </summary>
		protected override string ScenePath
		{
			get { return "bonus/round/scene.object"; }
		}
		/// <summary>
		/// Looks up every animated object once so later steps reuse these references. The buttons
		/// are selected by the "flower_{0}" pattern with a count of 24, and the index of each
		/// selection matches the "flower_text_N" and "flower_placeholder_N" names used later.
		/// </summary>
		protected override void OnInitialize()
		{
			_flowers =
				PatternNodeSelector.Select<AbstractButton>(Scene, "flower_{0}", 24)
					.Select(b => new SelectionItem(b))
					.ToArray();

			_bugManFlower = Scene.ById("bug_man");
			// Takes the first component of the bug_man object; if that component is not a
			// SceneObject, _bugMan is null.
			_bugMan = (_bugManFlower.Components.All.FirstOrDefault()) as SceneObject;
			_ladyBug = Scene.ById("lady_bug");
			_text = Scene.ById("text");
			_star0 = Scene.ById("win_star" + 0);
			_star1 = Scene.ById("win_star" + 1);
			_star2 = Scene.ById("win_star" + 2);
			_star3 = Scene.ById("win_star" + 3);
			_totalWin = Scene.ById("totalwin");
			_totalWinPlaceholder = Scene.ById("tw");
			_salute = Scene.ById("salute");
			_picksText = Scene.ById("text_picks_left");
			_winSounds = Scene.ById("win_sounds");
			_flyFlower = Scene.ById("flyflower");
			_flyFlower2 = Scene.ById("flyflower2");
			_flObjects = Scene.ById("flobjects");
			_flowerRed = Scene.ById("flowerred");
			_flowerGreen = Scene.ById("flowergreen");
			_middle = Scene.ById("middle");
			_popups = Scene.ById("popups");
			_bugholder = Scene.ById("bugholder");
			// Looked up under _bugholder rather than the whole scene, so the flying flowers move
			// to the holder inside that group.
			_flowerHolder = _bugholder.ById("flowerholder2");
			_multiplierText = Scene.ById("text_multiplier_x");
			_pickPopup = Scene.ById("pick_popup");
			_backgroundSound = Scene.ById("bg_sound");
		}
		/// <summary>
		/// A fresh round starts with 4 picks, a multiplier of 1 (shown as "x1") and 0 points.
		/// </summary>
		protected override void Init()
		{
			InitProperties(4, 1, 0);
		}
		/// <summary>
		/// Shared by a fresh start and a restore, so both paths write the same counters and refresh
		/// the picks, multiplier and total-win texts.
		/// </summary>
		private void InitProperties(int picks, int mult, long points)
		{
			_picks = picks;
			_multiplier = mult;
			_totalWinPoints = points;
			TurnOffBackgroundMusic();
			TextHelpers.ChangeText(_picksText, _picks);
			TextHelpers.ChangeText(_multiplierText, GetMultiplierString());
			TextHelpers.ChangeText(_totalWin, _totalWinPoints.ToCommaSeparatedString());
			StateHelpers.ToState(_pickPopup, $"default{string.Empty}");
		}

		/// <summary>
		/// Reads SelectedIndexes, SelectedStates and Icons as parallel lists by position i. Each
		/// picked flower is shown as won, with its saved text state and, when its icon value is
		/// positive, that value as text.
		/// </summary>
		public void OnRestore(RestoreDto dto)
		{
			InitProperties(dto.Picks, dto.Multiplier, dto.Points);
			for (int i = 0; i < dto.SelectedIndexes.Count; i++)
			{
				var index = dto.SelectedIndexes[i];
				_flowers[index].ChangeState("win");
				var txt = Scene.ById("flower_text_" + index);
				StateHelpers.ToState(txt, dto.SelectedStates[i]);
				if (dto.Icons[i] > 0)
				{
					TextHelpers.ChangeText(txt, dto.Icons[i].ToCommaSeparatedString());
				}
			}
		}

		/// <summary>
		/// Animation states played on _bugMan during the picks and multiplier sequences.
		/// </summary>
		private const string BugManAfterWinMultiplierState = "after_win_multiplier";
		private const string BugManRingFlyToCenterState = "ring_fly_toCenter";
		private const string BugManWinMultiplierState = "win_multiplier";
		private const string BugManFadeoutState = "fadeout";
		private const string BugManWinPicksState = "win_picks";
		private const string BugManWinPointsState = "win_points";
		private const string BugManHeartsAnimState = "hearts_anim";
		private const string BugManHideState = "bug_man_hide";

		/// <summary>
		/// Round counters. InitProperties sets them and WaitForResult changes them after each pick.
		/// </summary>
		private int _picks = 0;
		private int _multiplier = 0;
		private long _totalWinPoints = 0;

		private SelectionItem[] _flowers;
		private SceneObject _bugManFlower;
		private SceneObject _bugMan;
		private SceneObject _text;
		private SceneObject _star0;
		private SceneObject _star1;
		private SceneObject _star2;
		private SceneObject _star3;
		private SceneObject _totalWinPlaceholder;
		private SceneObject _salute;
		private SceneObject _totalWin;
		private SceneObject _ladyBug;
		private SceneObject _picksText;
		private SceneObject _winSounds;
		private SceneObject _flyFlower;
		private SceneObject _flyFlower2;
		private SceneObject _flObjects;
		private SceneObject _flowerRed;
		private SceneObject _middle;
		private SceneObject _popups;
		private SceneObject _flowerHolder;
		private SceneObject _bugholder;
		private SceneObject _flowerGreen;
		private SceneObject _multiplierText;
		private SceneObject _pickPopup;
		private SceneObject _backgroundSound;

		/// <summary>
		/// Main round loop. Each turn awaits a click, hides the pick popup, and then awaits the
		/// processor's result before changing any counter, so the animation always follows the
		/// processed outcome.
		/// </summary>
		public async Task WaitForResult(Processor processor)
		{
			var selection = new Selection(_flowers.Select(b => b.Item));
			var converter = new FlowerConverter();
			FlowerDto dto = null;
			while (_picks > 0)
			{
				var choice = await selection.SelectionResult();
				StateHelpers.ToState(_pickPopup, "off");
				dto = await processor.Process<FlowerDto>(choice, converter);
				
				// Maps the clicked scene object back to its SelectionItem, so its amount and state
				// can be set.
				var flower = _flowers.FirstOrDefault(f => f.Item == choice.SelectedObject);

				// A pick is used up before its result is applied. With 4 picks, a WinPicks result
				// goes 4 → 3 → 6, and the text shows 3 until ProcessWinPicks rewrites it.
				_picks -= 1;
				TextHelpers.ChangeText(_picksText, _picks);

				// A FlowerType outside these three cases changes nothing except the pick already
				// used up.
				switch (dto.FlowerType)
				{

					case FlowerDto.FlowerTypes.WinPoints:
						_totalWinPoints += dto.LevelAmount;
						await ProcessWinPoints(dto, flower, choice.SelectedIndex);
						break;
					case FlowerDto.FlowerTypes.WinPicks:
						// The picks text is not refreshed here; ProcessWinPicks updates it at the
						// end of its animation.
						_picks += 3;
						await Common(choice.SelectedIndex);
						await ProcessWinPicks(dto, flower, choice.SelectedIndex);
						break;
					case FlowerDto.FlowerTypes.WinMultiplier:
						_multiplier += 1;
						await Common(choice.SelectedIndex);
						await ProcessMultiply(dto, flower, choice.SelectedIndex);
						break;
				}
				// The "pick again" popup appears only while picks remain; Finish hides it anyway.
				if (_picks != 0)
				{
					StateHelpers.ToState(_pickPopup, "default" + 2);
				}

			}
			// Finish uses the last processed result for the icons, dimmed states and final total.
			await Finish(dto);
		}

		/// <summary>
		/// Prepares the fly-in for the picks and multiplier results. Each helper object is set back
		/// to "default" before it takes the "flower_N" state of the chosen flower, and then both
		/// flying flowers are moved to the holder one after the other.
		/// </summary>
		private async Task Common(int selectedIndex)
		{
			StateHelpers.ToState(_flObjects, "default");
			StateHelpers.ToState(_flyFlower, "default");
			StateHelpers.ToState(_flyFlower2, "default");
			StateHelpers.ToState(_bugholder, "default");
			StateHelpers.ToState(_bugManFlower, "default");
			var animState = "flower_{0}".Fmt(selectedIndex); ;
			StateHelpers.ToState(_bugManFlower, animState);
			StateHelpers.ToState(_bugholder, animState);
			await ActionHelpers.MoveAsync(_flyFlower, _flowerHolder);
			await ActionHelpers.MoveAsync(_flyFlower2, _flowerHolder);
		}

		/// <summary>
		/// The total was already raised in the loop. For example, 0 plus a LevelAmount of 250 shows
		/// 250 only after the stars reach the total-win placeholder.
		/// </summary>
		private async Task ProcessWinPoints(FlowerDto dto, SelectionItem flower, int selectedIndex)
		{
			PlayWinSound("win");
			StateHelpers.ToState(_bugManFlower, "default");
			flower.SetAmount(dto.LevelAmount);
			flower.ChangeState("win");
			StateHelpers.ToState(_bugManFlower, "flower_" + selectedIndex);

			var textControl = _text.ById("flower_text_" + selectedIndex);
			TextHelpers.ChangeText(textControl, dto.LevelAmount.ToCommaSeparatedString());
			StateHelpers.ToState(textControl, "wpoints");
			await StateHelpers.ToStateAsync(_bugMan, BugManWinPointsState);
			StateHelpers.ToState(_ladyBug, "coins");
			
			var placeHolder = Scene.ById("flower_placeholder_" + selectedIndex);
			await FlyStars(placeHolder, _totalWinPlaceholder);

			StateHelpers.ToState(_salute, "red");
			TextHelpers.ChangeText(_totalWin, _totalWinPoints.ToCommaSeparatedString());
		}

		/// <summary>
		/// Animates the extra picks: the objects fly from the flower text to the middle and back.
		/// The final ChangeText shows the count that already includes the +3.
		/// </summary>
		private async Task ProcessWinPicks(FlowerDto dto, SelectionItem flower, int selectedIndex)
		{
			PlayWinSound("picks");			
			var animState = "flower_{0}".Fmt(selectedIndex);
			StateHelpers.ToState(_bugManFlower, animState);
			StateHelpers.ToState(_bugholder, animState);

			var textControl = Scene.ById("flower_text_" + selectedIndex);
			await ActionHelpers.MoveAsync(_flObjects, textControl);
			flower.SetAmount(dto.LevelAmount);
			flower.ChangeState("win");
			await StateHelpers.ToStateAsync(_bugMan, BugManWinPicksState);

			StateHelpers.ToState(_flyFlower, "red");
			StateHelpers.ToState(_flObjects, "fly_picks");
			StateHelpers.ToState(_ladyBug, "picks" + string.Empty);
			StateHelpers.ToState(textControl, "wpicks");
			// These Move calls are not awaited, so the state changes that follow are issued
			// without waiting for them to return.
			ActionHelpers.Move(_flObjects, textControl, 0);

			ActionHelpers.Move(_flyFlower, _flowerRed, 300);
			ActionHelpers.Move(_flObjects, _middle, 300);

			await StateHelpers.ToStateAsync(_bugMan, BugManHeartsAnimState);
			StateHelpers.ToState(_bugMan, BugManFadeoutState);
			StateHelpers.ToState(_popups, "ring" + string.Empty);
			await ActionHelpers.WaitAsync(Scene, 500);

			ActionHelpers.Move(_flObjects, textControl, 300);
			StateHelpers.ToState(_flyFlower, "default");
			
			await ActionHelpers.WaitAsync(Scene, 1000);
			TextHelpers.ChangeText(_picksText, _picks);
			StateHelpers.ToState(textControl, "default");
			StateHelpers.ToState(textControl, "rpicks");
		}

		/// <summary>
		/// Same fly-out-and-back pattern as ProcessWinPicks, but with the green flower and the
		/// multiplier text. The "xN" label is refreshed only after the loop has incremented
		/// _multiplier.
		/// </summary>
		private async Task ProcessMultiply(FlowerDto dto, SelectionItem flower, int selectedIndex)
		{
			PlayWinSound("multiplier");
			var textControl = Scene.ById("flower_text_" + selectedIndex);			
			await ActionHelpers.MoveAsync(_flObjects, textControl);
			flower.SetAmount(dto.LevelAmount);
			flower.ChangeState("win");
			await StateHelpers.ToStateAsync(_bugMan, BugManWinMultiplierState);
			StateHelpers.ToState(_flyFlower2, "green");
			StateHelpers.ToState(_flObjects, "fly_mult");
			StateHelpers.ToState(_ladyBug, "picks" + 2);

			await ActionHelpers.MoveAsync(_flObjects, textControl);

			ActionHelpers.Move(_flyFlower2, _flowerGreen, 300);
			ActionHelpers.Move(_flObjects, _middle, 300);
			StateHelpers.ToState(_bugMan, BugManAfterWinMultiplierState);
			await ActionHelpers.WaitAsync(Scene, 700);
			StateHelpers.ToState(_bugMan, BugManFadeoutState);
			StateHelpers.ToState(_popups, "ring" + 2);
			await ActionHelpers.WaitAsync(Scene, 1000);

			await ActionHelpers.MoveAsync(_flObjects, textControl, 300);
			StateHelpers.ToState(_flyFlower2, "default");
			StateHelpers.ToState(textControl, "rmultiplier");

			await ActionHelpers.WaitAsync(Scene, 500);

			TextHelpers.ChangeText(_multiplierText, GetMultiplierString());
			// Sets the text back to "default" before "rmultiplier" again, so it enters that state
			// a second time after the label changes.
			StateHelpers.ToState(textControl, "default");
			StateHelpers.ToState(textControl, "rmultiplier");
		}

		public void TurnOffBackgroundMusic()
		{
			StateHelpers.ToState(_backgroundSound, "stop");
		}

		public void TurnOnBackgroundMusic()
		{
			StateHelpers.ToState(_backgroundSound, "default");
		}

		/// <summary>
		/// Reveals every flower and then, only when at least one multiplier was won (_multiplier
		/// &gt; 1), plays the multiply sequence.
		/// </summary>
		private async Task Finish(FlowerDto dto)
		{
			StateHelpers.ToState(_pickPopup, "off");
			await ActionHelpers.WaitAsync(Scene, 1000);

			// Goes over all flowers, not just the picked ones, indexing dto.Icons and
			// dto.DimmedStates by flower index. Only positive icon values replace the text.
			for (var i = 0; i < _flowers.Count(); i++)
			{
				var txt = Scene.ById("flower_text_" + i);
				if (dto.Icons[i] > 0)
				{
					TextHelpers.ChangeText(txt, dto.Icons[i]);
				}
				StateHelpers.ToState(txt, dto.DimmedStates[i], "default");
			}

			StateHelpers.ToState(_flowers.Select(f => f.Item), "dimmed", "up");
		
			await ActionHelpers.WaitAsync(Scene, 2000);
			if (_multiplier > 1)
			{
				var multiplier = Scene.ById("multiplier");
				await StateHelpers.ToStateAsync(multiplier, "multiplying");
				StateHelpers.ToState(_totalWin, "twinking");
				StateHelpers.ToState(_salute, "green");

				// Counts the displayed total up to dto.TotalWin from the processor's result, not
				// to the locally summed _totalWinPoints.
				await ActionHelpers.AnimateDigitValueAsync(_totalWin, dto.TotalWin, 1700);
				StateHelpers.ToState(_salute, "red");

				await ActionHelpers.WaitAsync(Scene, 500);
			}
		}

		private string GetMultiplierString()
		{
			return $"x{_multiplier}";
		}

		/// <summary>
		/// Sets the sound object to "default" before the requested state, so the same sound state
		/// can be requested again on a later pick.
		/// </summary>
		private void PlayWinSound(string state)
		{
			StateHelpers.ToState(_winSounds, "default");
			StateHelpers.ToState(_winSounds, state);
		}

		/// <summary>
		/// Each of the four stars is first moved onto the source placeholder in turn. The stars are
		/// then shown and sent to the target with increasing values from 1000 to 1300, and all four
		/// are reset to "default" after the 1000 wait.
		/// </summary>
		private async Task FlyStars(SceneObject from, SceneObject to)
		{
			await ActionHelpers.MoveAsync(_star0, from);
			await ActionHelpers.MoveAsync(_star1, from);
			await ActionHelpers.MoveAsync(_star2, from);
			await ActionHelpers.MoveAsync(_star3, from);
			StateHelpers.ToState(_star0, "show");
			StateHelpers.ToState(_star1, "show");
			StateHelpers.ToState(_star2, "show");
			StateHelpers.ToState(_star3, "show");
			ActionHelpers.Move(_star0, to, 1000);
			ActionHelpers.Move(_star1, to, 1100);
			ActionHelpers.Move(_star2, to, 1200);
			ActionHelpers.Move(_star3, to, 1300);
			await ActionHelpers.WaitAsync(Scene, 1000);
			StateHelpers.ToState(_star0, "default");
			StateHelpers.ToState(_star1, "default");
			StateHelpers.ToState(_star2, "default");
			StateHelpers.ToState(_star3, "default");
		}
	}
}
