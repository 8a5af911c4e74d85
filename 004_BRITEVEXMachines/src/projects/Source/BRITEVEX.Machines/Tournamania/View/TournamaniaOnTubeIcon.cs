/*
 * In-game tournament badge for the current player. Update stores the contest model, fills the
 * score, prize, rank and avatar, and redraws the border. Tapping the border toggles an open state,
 * and a single-mode timer closes it again. UpdateBorder turns the model and open state into one
 * border state-machine event.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared.Tournamania.Model;

namespace BRITEVEX.Machines.Tournamania.View
{
	[SceneResource("IngameTournamania/sceneUserIcon.object", ScreenConstructor.SimpleControl)]
	public class TournamaniaOnTubeIcon : UIControl
	{
		#region Fields

		protected TextSceneObject _bottomTxt;
		protected SceneObject _border;
		protected SceneObject _userAva;
		protected TextSceneObject _t1;
		protected TextSceneObject _t2;
		protected TextSceneObject _pTSValueTxt;
		protected TextSceneObject _wonValueTxt;

		/// <summary>
		/// Started when the icon opens and stopped when it closes, either by a tap or by the
		/// timer's own elapse.
		/// </summary>
		private GameTimer _iconCloseTimer;
		private bool _isMyIconOpen;
		private WebImageSceneObject _tubeAvatar;
		/// <summary>
		/// Set only by Update and read by UpdateBorder, so Update must run before the first tap or
		/// timer elapse.
		/// </summary>
		private ContestUserInfoModel _model;
		#endregion

		#region Constructors
		public TournamaniaOnTubeIcon(SceneObject rootSceneObject, WebImageLoader webImageLoader)
			: base(rootSceneObject)
		{
			// Stays hidden until the first UpdateBorder call shows it.
			_sceneObject.Hidden = true;
			_border.TouchUp += ClickAreaOnTouchUp;

			_iconCloseTimer = new GameTimer(7000, GameTimer.TimerMode.Single);
			// Stopped right after creation so it does not run before the icon is first opened.
			_iconCloseTimer.Stop();
			_iconCloseTimer.Elapsed += IconCloseTimerOnElapsed;

			_tubeAvatar = new WebImageSceneObject(rootSceneObject.Game, webImageLoader, true);
			_userAva.AddChild(_tubeAvatar);
		}
		#endregion

		/// <summary>
		/// Color priority is prize list, then loser group, then the default. For example, a player
		/// in the prize list with the icon open who has entered the contest gets
		/// "ShowGoldExpanded". A player only in the loser group with the icon closed gets
		/// "ShowBlueSmall". A player who has not entered, with the icon open, gets
		/// "ShowPinkWinToRank".
		/// </summary>
		private void UpdateBorder()
		{
			_sceneObject.Hidden = false;

			string border = _model.IsInPrizeList ? "Gold" :
							_model.IsPlayingContestInLooserGroup ? "Blue" : "Pink";
			string borderState = _isMyIconOpen ? _model.HasEnteredContest ? "Expanded" : "WinToRank" : "Small";
			_border.PostStateMachineEvent("Show" + border + borderState);

			// After entry, points and won values show only while open. Before entry, those and the
			// rank text stay hidden, overriding the HasRank setting made in Update.
			if (_model.HasEnteredContest)
				_pTSValueTxt.Hidden = _wonValueTxt.Hidden = !_isMyIconOpen;
			else
				_pTSValueTxt.Hidden = _wonValueTxt.Hidden = _bottomTxt.Hidden = true;
		}

		#region Event handlers

		/// <summary>
		/// Toggles the open state and redraws the border, then starts the close timer when opening
		/// or stops it when closing.
		/// </summary>
		void ClickAreaOnTouchUp(SceneObject sceneObject, Touch touch, Touch arg3)
		{
			_isMyIconOpen = !_isMyIconOpen;

			UpdateBorder();
			if (_isMyIconOpen)
				_iconCloseTimer.Start();
			else
				_iconCloseTimer.Stop();
		}

		/// <summary>
		/// Collapses the icon to the small state once the timer elapses.
		/// </summary>
		private void IconCloseTimerOnElapsed()
		{
			_isMyIconOpen = false;
			UpdateBorder();
			_iconCloseTimer.Stop();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// A standalone player's avatar comes from a sprite sheet; any other player's avatar comes
		/// from a URL chosen for the avatar object's size.
		/// </summary>
		public void Update(ContestUserInfoModel me)
		{
			_model = me;
			_pTSValueTxt.Text = me.Score.ToCommaSeparatedString();
			_wonValueTxt.Text = me.Prize.ToShortenedString(4, "#,0");
			_bottomTxt.Hidden = !me.HasRank;
			_bottomTxt.Text = me.Rank.ToString();

			if (me.IsStandalone)
				_tubeAvatar.NormalSprite.SpriteFrameSheet = me.StandaloneAvatar;
			else
				_tubeAvatar.Url = me.GetAvatarForSize(_tubeAvatar.Model.Size);

			UpdateBorder();
		}

		/// <summary>
		/// These methods post fixed event names of the same form UpdateBorder builds, but they
		/// leave the open state and timer unchanged.
		/// </summary>
		public void Border_ShowGoldExpanded()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGoldExpanded"));
		}

		public void Border_ShowPinkExpanded()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPinkExpanded"));
		}

		public void Border_ShowBlueExpanded()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBlueExpanded"));
		}

		public void Border_ShowBlueSmall()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBlueSmall"));
		}

		public void Border_ShowPinkWinToRank()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPinkWinToRank"));
		}

		public void Border_ShowPinkSmall()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPinkSmall"));
		}

		public void Border_ShowGoldSmall()
		{
			_border.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGoldSmall"));
		}

		#endregion
		/// <summary>
		/// The score and prize texts are searched under the Border node; the rank text and avatar
		/// container are searched under the root scene.
		/// </summary>
		protected override void InitializeComponents()
		{
			_bottomTxt = _sceneObject.FindById<TextSceneObject>("BottomTxt");
			_border = _sceneObject.FindById<SceneObject>("Border");
			_userAva = _sceneObject.FindById<SceneObject>("UserAva");
			_t1 = _border.FindById<TextSceneObject>("t1");
			_t2 = _border.FindById<TextSceneObject>("t2");
			_pTSValueTxt = _border.FindById<TextSceneObject>("PTSValueTxt");
			_wonValueTxt = _border.FindById<TextSceneObject>("WonValueTxt");
			base.InitializeComponents();
		}
	}
}
