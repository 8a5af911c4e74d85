/*
 * Shows one tournament as a scroll list item: name, prize, player count or place, a timer with
 * progress, and an icon for the model's first machine. SetData stores the model and either
 * refreshes only the timer or rebuilds the closed layout through UpdateInfo. Tapping the games
 * button toggles an animated panel. Animate interpolates an offset that widens the nine-patch
 * background, moves the button and resizes the mask. Extra machine icons are added on opening and
 * removed once the closing animation is done. _mainIcon stays in the icon container, being only
 * detached and re-added during these resets.
 */
using System;
using Autofac;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Machines.Tournamania.View;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using SYDENOR.Common;
using JetBrains.Annotations;
using Evtero.Input;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments.View
{
	[SceneResource("Tournamania/sceneTournament@.object", ScreenConstructor.ComplexLazy)]
	public class TournamentItem : SYDENOR.Common.UI.ModelView.ScrollSceneItem, IDataView<TournamentModel>
	{
		readonly GameIconFactory _iconFactory;
		TournamentModel _data;
		readonly ActionActivator _actionActivator;
		readonly float _buttonInitialPosition;
		readonly int _bgInitialSize;
		readonly GameIconSceneObject _mainIcon;
		readonly TournamentProgress _tournamentProgress;
		bool _isOpen;

		protected SceneObject _moneyIcon;
		protected SceneObject _progressBarTop;
		protected SceneObject _progressElement;
		protected SceneObject _background;
		protected SceneObject _placeTextPlaceholder;
		protected TextSceneObject _tournamentNameTxt;
		protected TextSceneObject _playersNumberText;
		protected TextSceneObject _playersFirst;
		protected TextSceneObject _playersSecond;
		protected SceneObject _players;
		protected TextSceneObject _prizeTxt;
		protected TextSceneObject _buttonText;
		protected SceneObject _gamesButtonMain;
		protected SceneObject _gamesOpenButton;
		protected SceneObject _additionalWidth;
		protected TextSceneObject _timerTxt;
		protected NinePatchSceneObject _n9Background;
		protected SceneObject _gamesPanel;
		protected SceneObject _gameIconsContainer;

		/// <summary>
		/// The button X and background width read here are the closed baseline that Animate and
		/// UpdateInfo offset from. The icon container is emptied so it holds only _mainIcon.
		/// Animations run on the frame pulse of the first wrapped detached scene object.
		/// </summary>
		public TournamentItem([NotNull]SceneObject sceneObject, [NotNull]Func<GameIconFactory> iconFactoryFunc) : base(sceneObject)
		{
			_iconFactory = iconFactoryFunc();

			_gamesButtonMain.TouchUp += GamesButtonMainOnTouchUp;
			_actionActivator = new ActionActivator(WrappedDetachedSceneObjects[0].FramePulse);
			_buttonInitialPosition = _gamesButtonMain.Model.Position.X;
			_bgInitialSize = _n9Background.Model.Size.Width;

			_gameIconsContainer.RemoveAllChildren();
			_mainIcon = _iconFactory.CreateIcon();
			_gameIconsContainer.AddChild(_mainIcon);

			_tournamentProgress = new TournamentProgress(_timerTxt, _progressElement);
			_prizeTxt.TouchEvent += OnPrizeTouchEvent;
		}

		/// <summary>
		/// Only an UpEvent counts, and it clicks the first machine of the current model, so SetData
		/// must have run first.
		/// </summary>
		void OnPrizeTouchEvent(SceneObject so, AbstractTouchEvent e)
		{
			if (e is UpEvent)
			{
				_data.Machines[0].Click();
			}
		}

		/// <summary>
		/// Each touch up flips _isOpen. Opening adds icons for machines 1 to Count-1 side by side
		/// right away, before the widening finishes; with three machines and 100-wide icons they
		/// sit at x 100 and 200. Closing clears them only in the animation's Done handler.
		/// </summary>
		void GamesButtonMainOnTouchUp(SceneObject sceneObject, Touch touch, Touch arg3)
		{
			_isOpen = !_isOpen;
			if (_isOpen)
			{
				// While open, the prize is touchable only when there is exactly one machine.
				_prizeTxt.IsTouchable = _data.Machines.Count == 1;

				var action = Animate(true);
				action.Done += UpdateTextButton;

				for (int i = 1; i < _data.Machines.Count; i++)
				{
					var icon = _iconFactory.CreateIcon(_data.Machines[i]);
					icon.Model.Position = new Vector2D(i * icon.Model.Size.Width, 0);
					_gameIconsContainer.AddChild(icon);
				}
			}
			else
			{
				var action = Animate(false);
				action.Done += () =>
				{
					// Detaching _mainIcon with JustRemove first keeps it out of RemoveAllChildren
					// so it can be added back.
					_gameIconsContainer.RemoveChild(_mainIcon, ComponentRemoveMode.JustRemove);
					_gameIconsContainer.RemoveAllChildren();
					_gameIconsContainer.AddChild(_mainIcon);
					UpdateTextButton();

					// Once closed, the prize is touchable again whenever the model has any
					// machine.
					_prizeTxt.IsTouchable = _data.Machines.Count > 0;
				};
			}
		}

		AbstractAction Animate(bool open)
		{
			// The open width is one scaled icon per extra machine. Duration scales with the
			// distance left, so a full open or close takes 500. Example: three machines and
			// 100-wide icons at scale 1 give totalOpenWidth 200, and opening from an offset of 50
			// takes (200-50)/200*500 = 375. Since currentWidth comes from the button's present
			// position, a reversal mid-animation starts from there.
			var childCount = _data.Machines.Count - 1;
			var mainIconWidth = _mainIcon.Model.Size.Width * _gameIconsContainer.Model.Scale.X;
			var totalOpenWidth = childCount * mainIconWidth;

			var currentWidth = _gamesButtonMain.Model.Position.X - _buttonInitialPosition;
			var targetValue = open ? totalOpenWidth : 0;
			var duration = Math.Abs(targetValue - currentWidth) / totalOpenWidth * 500f;

			var interpolateAction = new InterpolateAction<float>()
					   .WithParameters(duration, currentWidth, targetValue, MathHelper.LinearInterpolation);

			var mask = (MaskSceneObject)_gameIconsContainer.SceneParent;
			// Each step offsets the background width and button X by the same amount and copies
			// the background size to the mask, so the mask's area tracks the panel.
			interpolateAction.ValueChange += (float d) =>
			{
				_n9Background.Model.Size = new Size(_bgInitialSize + (int)(d), _n9Background.Model.Size.Height);
				_gamesButtonMain.Model.Position = new Vector2D(_buttonInitialPosition + (d), _gamesButtonMain.Model.Position.Y);
				mask.MaskModel.Size = _n9Background.Model.Size;
			};

			// The button's state switches when the interpolation begins, not when it ends.
			interpolateAction.Beginning += () =>
			{
				if (open)
				{
					GamesButtonMain_ShowCloseButton();
				}
				else
				{
					GamesButtonMain_ShowWithTextButton();
				}
			};

			// The action is also returned so callers can attach Done handlers.
			_actionActivator.Action = interpolateAction;
			_actionActivator.Start();

			return interpolateAction;
		}

		void UpdateTimer(TournamentModel info)
		{
			// Duration is read as milliseconds.
			_tournamentProgress.Update(info.TimeToFinish, TimeSpan.FromMilliseconds(info.Duration));
		}

		/// <summary>
		/// Puts the item back in its closed layout: background and button at their baseline, and
		/// the icon container holding _mainIcon alone. Machines must hold at least one entry, since
		/// Machines[0] is read at the end.
		/// </summary>
		void UpdateInfo(TournamentModel info)
		{
			_gamesButtonMain.IsTouchable = info.Machines.Count > 1;
			_tournamentNameTxt.Text = info.Name;
			_prizeTxt.Text = info.Prize.ToCommaSeparatedString();

            _playersNumberText.Text = info.PlayersTotal.ToCommaSeparatedString();
			UpdateTimer(info);
			// Place is shown one-based: Place 0 with 250 players gives "1" and "/250".
			_playersFirst.Text = (info.Place + 1).ToCommaSeparatedString();
			_playersSecond.Text = "/" + info.Players.ToCommaSeparatedString();

			// Both parts meet at the middle of the placeholder. With width 120, newPosX is 60, so
			// a 20-wide "1" starts at 40 and ends at 60, and "/250" starts at 60.
			int newPosX = (int)(_placeTextPlaceholder.Model.Size.Width * 0.5f);
			_playersFirst.Model.Position = new Vector2D(
				newPosX - _playersFirst.Model.Size.Width,
                _playersFirst.Model.Position.Y);
			_playersSecond.Model.Position = new Vector2D(
                newPosX, _playersSecond.Model.Position.Y);

			_n9Background.Model.Size = new Size(_bgInitialSize, _n9Background.Model.Size.Height);
			_gamesButtonMain.Model.Position = new Vector2D(_buttonInitialPosition, _gamesButtonMain.Model.Position.Y);

			if (info.Machines.Count > 1)
			{
				GamesButtonMain_ShowWithTextButton();
				UpdateTextButton();
			}
			else
			{
				GamesButtonMain_ShowWithoutTextButton();
			}

			_gameIconsContainer.RemoveChild(_mainIcon, ComponentRemoveMode.JustRemove);
			_gameIconsContainer.RemoveAllChildren();
			_gameIconsContainer.AddChild(_mainIcon);

			_mainIcon.SetData(info.Machines[0]);
		}

		void UpdateTextButton()
		{
			// Shows the number of extra machines, e.g. "+2" for three machines.
			var text = "+" + (_data.Machines.Count - 1);
			_buttonText.Text = text;
		}

		public void SetData(TournamentModel model, int tag)
		{
			_data = model;

			// Tag 4 only refreshes the timer and leaves the rest, including a running animation,
			// as it is. Any other tag stops the animation and redraws everything with pink or gray
			// styling chosen by model.My.
			if (tag == 4)
			{
				UpdateTimer(model);
			}
			else
			{
				_actionActivator.Stop();

				if (model.My)
				{
					Background_ShowPink();
					ProgressBarTop_ShowPink();
					Players_ShowTwoNumbers();
				}
				else
				{
					Background_ShowGray();
					ProgressBarTop_ShowGray();
					Players_ShowPlayersNumber();
				}
				UpdateInfo(model);
			}
		}

		public void GamesButtonMain_ShowWithTextButton()
		{
			_gamesButtonMain.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWithTextButton"));
		}

		public void GamesButtonMain_ShowWithoutTextButton()
		{
			_gamesButtonMain.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWithoutTextButton"));
		}

		public void GamesButtonMain_ShowCloseButton()
		{
			_gamesButtonMain.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCloseButton"));
		}

		public void Players_ShowPlayersNumber()
		{
			_players.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlayersNumber"));
		}

		public void Players_ShowTwoNumbers()
		{
			_players.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoNumbers"));
		}

		public void ProgressBarTop_ShowGray()
		{
			_progressBarTop.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGray"));
		}

		public void ProgressBarTop_ShowPink()
		{
			_progressBarTop.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPink"));
		}

		public void Background_ShowGray()
		{
			_background.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGray"));
		}

		public void Background_ShowPink()
		{
			_background.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPink"));
		}

		/// <summary>
		/// Children are searched inside _gamesPanel, _players, _gamesButtonMain and
		/// _gamesOpenButton, so each parent is found before its children.
		/// </summary>
		protected override void InitializeComponents()
		{
			_placeTextPlaceholder = _sceneObject.FindById<SceneObject>("PlaceTextPlaceholder");
			_gamesPanel = _sceneObject.FindById<SceneObject>("GamesPanel");
			_tournamentNameTxt = _sceneObject.FindById<TextSceneObject>("TournamentNameTxt");
			_players = _sceneObject.FindById<SceneObject>("Players");
			_timerTxt = _sceneObject.FindById<TextSceneObject>("TimerTxt");
			_prizeTxt = _sceneObject.FindById<TextSceneObject>("PrizeTxt");
			_moneyIcon = _sceneObject.FindById<SceneObject>("MoneyIcon");
			_progressBarTop = _sceneObject.FindById<SceneObject>("ProgressBarTop");
			_progressElement = _sceneObject.FindById<SceneObject>("ProgressElement");
			_background = _sceneObject.FindById<SceneObject>("Background");
			_gamesButtonMain = _gamesPanel.FindById<SceneObject>("GamesButtonMain");
			_additionalWidth = _gamesPanel.FindById<SceneObject>("AdditionalWidth");
			_gameIconsContainer = _gamesPanel.FindById<SceneObject>("GameIconsContainer");
			_n9Background = _gamesPanel.FindById<NinePatchSceneObject>("N9Background");
			_playersFirst = _players.FindById<TextSceneObject>("PlayersFirst");
			_playersSecond = _players.FindById<TextSceneObject>("PlayersSecond");
			_playersNumberText = _players.FindById<TextSceneObject>("PlayersNumberText");
			_gamesOpenButton = _gamesButtonMain.FindById<SceneObject>("GamesOpenButton");
			_buttonText = _gamesOpenButton.FindById<TextSceneObject>("ButtonText");

			base.InitializeComponents();
		}
	}
}
