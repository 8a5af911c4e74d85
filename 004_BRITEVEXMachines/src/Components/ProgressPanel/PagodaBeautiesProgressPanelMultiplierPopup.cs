/*
 * Multiplier popup for the progress panel. Its items stay untouchable until the intro's "show"
 * state has finished entering. After a pick, it plays a coin explosion at the pressed item and
 * that item's win state, switches the items to their lose state halfway through, then counts the
 * total win text up to the progressive prize pool.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesProgressPanelMultiplierPopup : ProgressPanelMultiplierPopup
	{
		private SceneObject _explosion;
		private SceneObject _intro;
		
		#region Constructors
		public PagodaBeautiesProgressPanelMultiplierPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			
		}
		#endregion

		#region Methods
		public override void Initialize()
		{
			base.Initialize();
			_explosion = _scene.FindById<SceneObject>(FastString.Make("coins_explosion"));
			_intro = _scene.FindById<SceneObject>(FastString.Make("intro"));
			
			// Items start untouchable, and the handler below re-enables them only when the enter
			// action of the intro's show state is done, so picks cannot happen during the intro.
			_items.ForEach(p => p.IsTouchable = false);

			var state = _intro.StateMachine.FindStateById<Evtero.States.State>(FastString.Make("show"));
			state.EnterAction.Done += () => _items.ForEach(p => p.IsTouchable = true);
		}

	    protected override async Task ShowResult(SpinMiniGameWinResponse response)
		{
			float duration = _pressedButton.FindStateDuration(Names.Win_State);
			// The explosion is moved onto the pressed button before it is shown, so it plays at
			// the picked item.
			_explosion.Model.Position = _pressedButton.Model.Position;
			
			_explosion.PostStateMachineEvent("show");
			_pressedButton.PostStateMachineEvent(Names.Win_State);
			// The cast applies before the division. For example, a duration of 1501.9 becomes 1501
			// / 2 = 750.
			await GameTimer.Wait( (int) duration / 2);

			// After the first half of the win state's duration, every item in _items is posted the
			// lose state.
			_items.ForEach(p => p.PostStateMachineEvent(Names.Lose_State));
			await GameTimer.Wait( (int) duration / 2);
			
			await _totalWinText.AnimateDoubleValueAsync( response.ProgressivePrizePool, Names.AnimateWinValue );
			// After the count-up, the text is set to the exact formatted pool value, then the
			// result stays on screen for a further 1500 before the method returns.
			_totalWinText.Text = response.ProgressivePrizePool.ToCommaSeparatedStringWithFractional();
			await GameTimer.Wait(1500);
		}
		#endregion
	}
}
