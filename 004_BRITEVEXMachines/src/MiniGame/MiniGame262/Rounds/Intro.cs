/*
 * Runs a three-item intro pick: the player picks one item, the processor turns that pick into a
 * result, and the result's values are shown on the items. WaitForResult handles a live pick, and
 * Restore replays a saved pick without waiting for input. Both use ProcessPick for the reveal.
 * Init must build the selection before either is called.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame262.Rounds
{
	internal class Intro : SceneBase
	{
		protected override string ScenePath
		{
			get
			{
				return "bonus/intro/scene.object";
			}
		}

		private TextSceneObject[]		_buttonTexts;
		private SelectionItem[]			_buttons;
		private Selection				_selection;
		private SceneObject				_sound;

		protected override void OnInitialize()
		{
			// Collects the three item buttons in order, so the order of the buttons decides both
			// Restore's index and which text shows each icon.
			_buttons		= this.Scene.Select<AbstractButton>("item_{0}", 3).Select(b => new SelectionItem(b)).ToArray();
			_buttonTexts	= _buttons.Select(b => b.Item.FindById<TextSceneObject>((FastString)"picks")).ToArray();
			_sound			= this.Scene.ById((FastString)"pick_sound");
		}

		protected override void Init()
		{
			_selection	= new Selection(_buttons.Select(t => t.Item));
		}

		public async Task Restore(IntroPickDto history)
		{
			// history.Selection indexes _buttons, so it must be 0, 1 or 2.
			var item	= _buttons[history.Selection];

			_selection.Unsubscribe();

			await ProcessPick(item.Item, _buttons.Except(new[] { item }).Select(i => i.Item), history);
		}

		public async Task<int> WaitForResult(Processor processor)
		{
			var converter	= new IntroPickConverter();
			var res			= await _selection.SelectionResult();
			var selected	= res;

			_selection.Unsubscribe();

			var history		= await processor.Process<IntroPickDto>(selected, converter);

			await this.ProcessPick(selected.SelectedObject, _selection.Unselected, history);

			return history.Picks;
		}

		private async Task ProcessPick(SceneObject selected, System.Collections.Generic.IEnumerable<SceneObject> unselected, DtoBase dto)
		{
			this._sound.ToState((FastString)"on");

			// Icon i goes to item i's text, so Icons may hold at most three entries.
			for (var i = 0; i < dto.Icons.Length; ++i)
				this._buttonTexts[i].Text = dto.Icons[i].ToString();

			await selected.ToStateAsync((FastString)"win");
			await unselected.ToStateAsync((FastString)"dim");

			// Keeps the reveal on screen for a fixed pause before the caller continues.
			await this.Scene.WaitAsync(2000f);
		}
	}
}
