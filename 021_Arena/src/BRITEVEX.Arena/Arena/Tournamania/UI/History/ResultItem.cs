/*
 * Shows one tournament win history row: rank, prize and date text, a medal for ranks 1–3, an
 * on-web marker, and a game icon loaded asynchronously into a sprite created in the constructor.
 * Scene children are looked up by id in InitializeComponents, and the constructor already uses
 * _shareBtn and _gameContainer, so those lookups must have run first. Pressing share disables the
 * button and tells the model. The callback that SetData attaches to the model turns the button
 * back on.
 */
using System;
using System.Threading;
using Evtero;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

using BRITEVEX.Shared.Icons;
using Evtero.Ext;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.History
{
	[SceneResource("Tournamania/sceneHistoryItem@.object")]
	public class HistoryItem : ScrollSceneItem, IDataView<TournamentWinHistoryModel>
	{
		protected SceneObject _medal;
		protected SceneObject _onWeb;
		protected SceneObject _gameContainer;
		protected SceneObject _moneyPositionHelper;
		protected Button _shareBtn;
		protected TextSceneObject _dateTxt;
		protected TextSceneObject _placeTxt;
		protected SceneObject _moneyIcon;
		protected TextSceneObject _prizeTxt;
		protected TextSceneObject _onWebText;
		protected TextSceneObject _btnName;


		readonly IGameIconProvider _gameIconProvider;
		TournamentWinHistoryModel _model;
		SpriteSceneObject _iconSceneObject;
		/// <summary>
		/// Holds the token for the icon load in progress, so that a later load can cancel it before
		/// starting its own.
		/// </summary>
		CancellationTokenSource _cancellationTokenSource;

		public HistoryItem(SceneObject sceneObject, IGameIconProvider gameIconProvider) : base(sceneObject)
		{
			_gameIconProvider = gameIconProvider;

			_shareBtn.Clicked += OnShareClicked;

			// The sprite starts with no sheet, takes the container's size and measures itself from
			// its sprite frame; LoadIconAsync gives it a sheet later.
			_iconSceneObject = new SpriteSceneObject(sceneObject.Game, null);
			_iconSceneObject.NormalSprite.DimensionSource = DimensionSource.SpriteFrame;
			_iconSceneObject.Model.Size = _gameContainer.Model.Size;

			_gameContainer.Model.Scale = new Vector2D(1.0f, 1.0f);
			_gameContainer.AddChild(_iconSceneObject);
		}

		void OnShareClicked()
		{
			// The button stays disabled until the model calls SharedClickedCallback, which stops
			// repeated share requests while one is pending.
			_shareBtn.IsTouchable = false;
			_model.FireShareClicked();
		}

		public void SetData(TournamentWinHistoryModel model, int tag)
		{
			_model = model;
			_model.SharedClickedCallback += () => { _shareBtn.IsTouchable = true; };

			_placeTxt.Text = model.Rank.ToCommaSeparatedString();
			_prizeTxt.Text = model.Prize.ToCommaSeparatedString();
			// The day is not padded and the month is padded to two digits, so day 5 of month 3
			// prints as 5/03/ followed by the four-digit year.
			_dateTxt.Text = model.Date.ToString("d/MM/yyyy");

			if (model.GameIconView != null)
			{
				LoadIconAsync();
				if (model.GameIconView.GameModel.IsWebOnly)
				{
					OnWeb_ShowElement();
				}
				else
				{
					OnWeb_HideElement();
				}
			}
			else
			{
				// The sprite object stays with the row across SetData calls, so the previous
				// game's sheet must be cleared when there is no icon to load.
				_iconSceneObject.SpriteFrameSheet = null;
				OnWeb_ShowElement();
			}

			// Ranks 1, 2 and 3 choose a medal state; any other rank, including 0, hides the medal.
			switch (model.Rank)
			{
				case 1:
					Medal_ShowFirstMedal();
					break;
				case 2:
					Medal_ShowSecondMedal();
					break;
				case 3:
					Medal_ShowThirdMedal();
					break;
				default:
					Medal_HideMedal();
					break;
			}
		}

		/// <summary>
		/// Cancels the previous load's token and starts a new one. The target sprite is read into a
		/// local before the await, and the sheet is assigned to it once the provider returns.
		/// </summary>
		async void LoadIconAsync()
		{
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
			}

			_cancellationTokenSource = new CancellationTokenSource();
			SpriteSceneObject spriteSceneObject = _iconSceneObject;
			SpriteFrameSheet sfs = await _gameIconProvider.Get(_model.GameIconView.GameModel, _cancellationTokenSource.Token);

			spriteSceneObject.SpriteFrameSheet = sfs;
		}

		/// <summary>
		/// Each medal and on-web method posts a named event to its object's state machine, and the
		/// scene decides what that event shows.
		/// </summary>
		public void Medal_HideMedal()
		{
			_medal.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideMedal")));
		}




		public void Medal_ShowFirstMedal()
		{
			_medal.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowFirstMedal")));
		}




		public void Medal_ShowThirdMedal()
		{
			_medal.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowThirdMedal")));
		}




		public void Medal_ShowSecondMedal()
		{
			_medal.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSecondMedal")));
		}




		public void OnWeb_ShowElement()
		{
			_onWeb.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}




		public void OnWeb_HideElement()
		{
			_onWeb.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}



		protected override void InitializeComponents()
		{
			_medal = _sceneObject.FindById<SceneObject>(FastString.Make("Medal"));
			_onWeb = _sceneObject.FindById<SceneObject>(FastString.Make("OnWeb"));
			_gameContainer = _sceneObject.FindById<SceneObject>(FastString.Make("GameContainer"));
			_moneyPositionHelper = _sceneObject.FindById<SceneObject>(FastString.Make("MoneyPositionHelper"));
			_shareBtn = _sceneObject.FindById<Button>(FastString.Make("ShareBtn"));
			_dateTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("DateTxt"));
			_placeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("PlaceTxt"));
			_moneyIcon = _sceneObject.FindById<SceneObject>(FastString.Make("MoneyIcon"));
			_prizeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));

			// These two are searched under _onWeb and _shareBtn, so those parents have to be found
			// above them.
			_onWebText = _onWeb.FindById<TextSceneObject>(FastString.Make("OnWebText"));
			_btnName = _shareBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			base.InitializeComponents();
		}

	}
}
