/*
 * Runs a pick round on a fixed scene of 15 buttons, found by the pattern "item{0}" together with
 * the frame, door and sound objects. Each pick writes its value onto the button, plays the pick
 * sound and moves the button to a win, lose or key state. Restore puts earlier picks back without
 * animation, and DimButtons reveals every button at the end. OnInitialize fills Items and _frame,
 * so it must run before the other methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Minigame317;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
	
	internal class WindowsRound : FrameRound
	{
		protected override string ScenePath
		{
			get
			{
				return "bonus/round1/scene.object";
			}
		}

		public override Selection GetSelection()
		{
			return new Selection(this.Items);
		}

		public override SceneObject GetWinHolder(SceneObject item)
		{
			return item.FindById<SceneObject>((FastString)"win_mc");
		}

		public override void Restore(IEnumerable<int> icons, IEnumerable<int> values)
		{
			// Zip stops at the shorter sequence. Each icon is an index into Items, so icons (2, 7)
			// with values (10, 40) put 10 on item 2 and 40 on item 7.
			IEnumerable<IndexValuePair<int, int>> enumerable = icons.Zip(values, (int index, int value) => new IndexValuePair<int, int>(index, value));
			foreach (IndexValuePair<int, int> pair in enumerable)
			{
				SceneObject item = this.Items[pair.Index];
				TextHelpers.ChangeText(item, pair.Value);
				StateHelpers.ToState(item, (FastString)"win", null);
			}
		}

		protected override void OnInitialize()
		{
			this.Items = PatternNodeSelector.Select<AbstractButton>(base.Scene, "item{0}", 15).ToArray<AbstractButton>();
			this._frame = base.Scene.FindById<SceneObject>((FastString)"frame");
			this._door = base.Scene.FindById<SceneObject>((FastString)"door");
			this.Sound = base.Scene.FindById<SceneObject>((FastString)"item_sound");
		}

		public override async Task ShowLoseResult(SceneObject item, int value)
		{
			TextHelpers.ChangeText(item, value);
			this.PlayPickSound();
			await StateHelpers.ToStateAsync(item, (FastString)"lose", null);
		}

		public override async Task ShowWinResult(SceneObject item, int value)
		{
			TextHelpers.ChangeText(item, value);
			this.PlayPickSound();
			await StateHelpers.ToStateAsync(item, (FastString)"win", null);
		}

		public override async Task ShowKeyResult(SceneObject item, int value)
		{
			// The key state finishes before the sound plays. The door animation is started but not
			// awaited.
			await StateHelpers.ToStateAsync(item, (FastString)"win_key", null);
			this.PlayPickSound();
			StateHelpers.ToState(this._door, (FastString)"anim", null);
		}

		public override async Task DimButtons(int[] values)
		{
			int[] values2 = values;
			// The sign of each value picks the state: 5 gives dim_win, 0 gives dim_key and -3
			// gives dim_lose.
			IEnumerable<FastString> states = from x in values2 select FastString.Make(x > 0 ? "dim_win" : (x == 0 ? "dim_key" : "dim_lose"));
			// Absolute values are shown, so -3 displays as 3.
			TextHelpers.ChangeText(Items, from x in values2 select Math.Abs(x));
			await StateHelpers.ToStateAsync(Items, states, (FastString)"up");
		}

		public override Task ToShow(int fromIndex)
		{
			// Nothing animates on show, and fromIndex is ignored.
			return TaskUtils.CompletedTask;
		}

		public override async Task ToHide()
		{
			await StateHelpers.ToStateAsync(this._frame, (FastString)"hide", null);
		}

		public override void ToDefault()
		{
			StateHelpers.ToState(this._frame, (FastString)"default", null);
		}

		public override int Index
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// ToHide and ToDefault switch this object's state.
		/// </summary>
		private SceneObject _frame;

		private SceneObject _door;
	}
}
