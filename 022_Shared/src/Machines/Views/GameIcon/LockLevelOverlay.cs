/*
 * Shows a line of text beside a locked machine icon and drives it through events posted to its
 * moving part's state machine. InitializeComponents must find MovingPart and LevelTxt before any
 * other method is used. The text setters return the overlay, so a caller can chain setting the
 * text with showing it.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
	[RemoteSceneResource("MachineIcons/sceneBlueLine@.object", ScreenConstructor.Rect) ]
    [SceneResource("MachineBadges/sceneBlueLine@.object", ScreenConstructor.Rect) ]
	public class LockLevelOverlay : UIControl
	{
		protected SceneObject _movingPart;
		protected TextSceneObject _levelTxt;
		public LockLevelOverlay(SceneObject rootSceneObject) : 
			base(rootSceneObject)
		{
		}

		public LockLevelOverlay WithText(string text)
		{
			_levelTxt.Text = text;
			return this;
		}

		public LockLevelOverlay WithLevelUpText()
		{
			return WithText(global::BRITEVEX.TextResources.AppResources.MachineIcons_LevelUpToUnlock);
		}

		public LockLevelOverlay WithFromLevelText(int level)
		{
			// The level is passed as the single argument to the resource format string.
			return WithText(string.Format(global::BRITEVEX.Shared.Resources.AppResources.MachineIcons_FromLevel, level));
		}

		/// <summary>
		/// Posts the same ShowElement event as MovingPart_ShowElement, but returns the state
		/// machine's task so callers can await it.
		/// </summary>
		public Task ShowLockElementAsync()
		{
			return _movingPart.PostStateMachineEventAsync(FastString.Make("ShowElement"));
		}

		public void MovingPart_Default()
		{
			_movingPart.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
		}

		public void MovingPart_ShowElement()
		{
			_movingPart.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowElement"));
		}

		public void MovingPart_HideElement()
		{
			_movingPart.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"HideElement"));
		}

		/// <summary>
		/// LevelTxt is searched inside MovingPart, so MovingPart must be found first.
		/// </summary>
		protected override void InitializeComponents()
		{
			_movingPart = _sceneObject.FindById<SceneObject>(FastString.Make("MovingPart"));
			_levelTxt = _movingPart.FindById<TextSceneObject>(FastString.Make("LevelTxt"));

			base.InitializeComponents();
		}
	}
}
