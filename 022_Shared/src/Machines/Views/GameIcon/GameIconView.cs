/*
 * Drives one machine icon in a scrollable list. The constructor unpacks a loaded scene into named
 * parts, and each SetData overload switches the icon between the coming-soon, loading and loaded
 * looks. Every switch follows the same order: drop handlers from the previous view model, hide all
 * parts and zero the progress display, install the new model, show the badge parts it calls for,
 * set up the preloader, then subscribe. After that, progress and state events from the game model
 * update the preloader bar, the percentage text and the download badge without a full rebuild.
 * Objects registered through the ownership methods are disposed along with the view's parts.
 */
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Graphics.RenderFilters;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Common.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using IDisposableOwner = ContentSystem.Scenes.IDisposableOwner;
namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    [RemoteSceneResource("MachineIcons/sceneIcon@.object", ScreenConstructor.Rect) ]
    [SceneResource("MachineBadges/sceneIcon@.object", ScreenConstructor.Rect) ]
	public class GameIconView : IDataView<GameIconDataLoading>, IDataView<GameIconDataComingSoon>, IDataView<GameIconDataLoaded>, IDataView<GameIconDataComingSoonWithoutLabel>, IScrollItem, IDisposable, IDisposableOwner, BRITEVEX.Games.API.View.IGameIconView
	{
        private readonly RemoteUIFactory _remoteUiFactory;

	    private readonly SpriteSceneObject _iconSceneObject;
	    private readonly IconLoadingView _iconLoadingView;

	    /// <summary>
	    /// Maps each part id to its wrapped child view. Show, Hide and Get index this directly, so
	    /// a missing id throws KeyNotFoundException.
	    /// </summary>
	    private readonly Dictionary<FastString, SceneObject> _components;
	    /// <summary>
	    /// Created on the first tooltip request and reused afterwards. It is null until then, which
	    /// is why Reset and HideImmediatelyLockOverlay check it.
	    /// </summary>
	    private LockLevelOverlay _lockOverlay;
	    /// <summary>
	    /// Null while a coming-soon overload is showing. The progress handlers read it first and
	    /// return on null.
	    /// </summary>
	    private GameIconViewModel _viewModel;

	    private readonly SceneObject _preloader;
	    private readonly ProgressBar _progressBar;
	    private readonly TextSceneObject _progressText;
	    private readonly TextSceneObject _progressTextFinish;

	    /// <summary>
	    /// The last progress state this view acted on. OnProgressStateChanged compares the model
	    /// against it to detect a transition and to pick the animation for the state being left.
	    /// </summary>
	    private RemoteResources.ProgressState _currentState;

	    private readonly Game _game;

        /// <summary>
        /// Event names posted to the preloader's state machine.
        /// </summary>
        public static class State
        {
            public static FastString ShowStartAnimation = FastString.Make("ShowStartAnimation");
            public static FastString ShowProgress = FastString.Make("ShowProgress");
            public static FastString ShowFinishAnimation = FastString.Make("ShowFinishAnimation");
            public static FastString ShowEmpty = FastString.Make("ShowEmpty");
        }

        /// <summary>
        /// Ids of the child scene objects that make up the icon, used as keys into _components.
        /// </summary>
        public static class Part
		{
			public static FastString GameButton = FastString.Make("GameButton");

			public static FastString DownloadIcon = FastString.Make("DownloadIcon");
			public static FastString New = FastString.Make("New");
			public static FastString GiftSpins = FastString.Make("GiftSpins");
			public static FastString ComingSoon = FastString.Make("ComingSoon");

			public static FastString Lock = FastString.Make("Lock");
			public static FastString SimpleLock = FastString.Make("SimpleLock");
			public static FastString Maintenance = FastString.Make("Maintenance");
			public static FastString FacebookLock = FastString.Make("FacebookLock");

			public static FastString FeaturedGameSmall = FastString.Make("FeaturedGameSmall");

			public static FastString Preloader = FastString.Make("Preloader");
			public static FastString PreloaderProgress = FastString.Make("PreloaderProgress");

            public static FastString ComingSoonIcon = FastString.Make("ComingSoonIcon");
            public static FastString ComingSoonWithoutLabelIcon = FastString.Make("ComingSoonIconWithoutLabel");
        }

		/* Constructors */

		public GameIconView(SceneObject sceneObject, RemoteUIFactory remoteUiFactory)
		{
			_remoteUiFactory = remoteUiFactory;

			_game = sceneObject.Game;

			// The size and the children are taken before the root is disposed, because the root is
			// not touched again afterwards.
			ItemSize = sceneObject.Model.Size;
			Views = sceneObject.WrapChilds();
			sceneObject.Dispose();
			// ToDictionary throws if two children share an Id.
			_components = Views.ToDictionary(v => v.Id);

			_preloader = Get<SceneObject>(Part.Preloader);
			_progressBar = _preloader.FindById<ProgressBar>(FastString.Make("PreloaderProgress"));
			_progressText = _preloader.FindById<TextSceneObject>(FastString.Make("PreloaderTxt"));
			_progressTextFinish = _preloader.FindById<TextSceneObject>(FastString.Make("PreloaderTxtFinish"));

            var button = Get<Evtero.SceneV2.Widgets.Button>(Part.GameButton);
			// Clicks go straight to whichever view model the latest SetData installed.
			button.Clicked += () => { _viewModel.Click(); };
			button.TouchEvent += (SceneObject o, AbstractTouchEvent t) =>
			{
				// On a long press, the touch is cancelled on the sending object before the view
				// model's long-tap action runs.
				if (t is LongTouchEvent)
				{
					o.SendEvent(new CancelTouchEvent(t.Touch));
					_viewModel.DoLongTap();
				}
			};

			_iconSceneObject = new SpriteSceneObject(button.Game, button.ContentManager);

            // The icon sprite and the loading view sit under the button's first component, not in
            // Views. Both start hidden until a SetData overload picks one.
            var parent = (SceneObject)(object)button.Components.All[0];

            parent.AddChild(_iconSceneObject);
            _iconLoadingView = remoteUiFactory.CreateAndInitialize<IconLoadingView>();
		    parent.AddChild(_iconLoadingView);

            _iconSceneObject.Visible = _iconSceneObject.Active = false;
            _iconLoadingView.Visible = _iconLoadingView.Active = false;
        }

        /// <summary>
        /// Unsubscribes before disposing the parts, so model events can no longer reach this view.
        /// It then disposes everything registered through AddOwnerhip for this view.
        /// </summary>
        public void Dispose()
		{
			IsDisposed = true;

			Unsubscribe(_viewModel);

			foreach (var view in Views)
				view.Dispose();

            // If nothing was ever registered, there is no entry, and the table is left alone.
            List<IDisposable> outdatedObjects;
		    _game.DisposableOwnershipTable.TryGetValue(this, out outdatedObjects);
            if (outdatedObjects != null)
            {
                for (int i = 0; i != outdatedObjects.Count; ++i)
                    outdatedObjects[i].Dispose();

                _game.DisposableOwnershipTable.Remove(this);
            }
		}

		public bool IsDisposed { get; private set; }

		/* IDataView<GameIconDateComingSoon> */

		public void SetData(GameIconDataComingSoon model, int tag)
		{
			// Coming-soon icons have no view model, so only one badge part is shown and nothing is
			// subscribed.
			Unsubscribe(_viewModel);

			_currentState = RemoteResources.ProgressState.NotStarted;
			Reset();
			_viewModel = null;
			Show(Part.ComingSoonIcon);
		}
        
        /* IDataView<GameIconDateComingSoonWithoutLabel> */
		public void SetData(GameIconDataComingSoonWithoutLabel model, int tag)
        {
            // Same as the labelled coming-soon overload, differing only in the part shown.
            Unsubscribe(_viewModel);

            _currentState = RemoteResources.ProgressState.NotStarted;
            Reset();
            _viewModel = null;
            Show(Part.ComingSoonWithoutLabelIcon);
        }

        /* IDataView<GameIconDateLoading> */

        public void SetData(GameIconDataLoading model, int tag)
		{
			// Shows the loading view in place of the sprite until the loaded overload sets the
			// sprite.
			Unsubscribe(_viewModel);

			_currentState = RemoteResources.ProgressState.NotStarted;
			Reset();
			_viewModel = model.GameIconViewModel;

			SetLoading();

			ShowParts(model.GameIconViewModel);
			// Reset hid the button part, so every rebuild has to show it again.
			Show(Part.GameButton);
			ShowParts(_viewModel);
			SetupProgressState();

			// Subscribing last means the handlers attach only after the display already reflects
			// the model.
			Subscribe(_viewModel);
		}

		/* IDataView<GameIconDataLoaded> */

		public void SetData(GameIconDataLoaded model, int tag)
		{
			Unsubscribe(_viewModel);

			_currentState = RemoteResources.ProgressState.NotStarted;
			Reset();
			_viewModel = model.GameIconViewModel;

			// Coming-soon games still get their sprite, but SetIcon draws it desaturated.
			SetIcon(model.SpriteFrameSheet, model.GameIconViewModel.GameModel.IsComingSoon);
			Show(Part.GameButton);
			ShowParts(_viewModel);
			SetupProgressState();

			Subscribe(_viewModel);
		}

		/* Helpers */

		public void AddMask()
		{
			// The mask goes on the preloader's wrapper from _components, not on the inner
			// _preloader component. The 2x2 matrix is the identity.
			var preloader = _components[Part.Preloader];
			preloader.Effect = new Mask(_game.RenderSupport)
			{
				Transform = new Matrix2D(1, 0,
					0, 1)
			};
		}

		/// <summary>
		/// Rebuilds the badges and preloader for the same view model when the game model reports a
		/// refresh. The sprite or loading view set earlier keeps its visibility, because Reset only
		/// toggles entries of Views.
		/// </summary>
		private void OnRefreshed()
		{
			// Unsubscribing and resubscribing around the rebuild keeps the same handlers from
			// being attached twice.
			Unsubscribe(_viewModel);

			_currentState = RemoteResources.ProgressState.NotStarted;
			Reset();

			Show(Part.GameButton);
			ShowParts(_viewModel);
			SetupProgressState();

			Subscribe(_viewModel);
		}

		/// <summary>
		/// Called after Reset, so the preloader and the download badge stay hidden unless shown
		/// here. It stores the model's state as current, so the OnProgressStateChanged call in
		/// Subscribe finds no change.
		/// </summary>
		private void SetupProgressState()
		{
			_currentState = _viewModel.GameModel.ProgressState;

			if (!_viewModel.GameModel.CanShowProgress)
				return; // Nothing to do since progress is not enable to be shown.

			Show(Part.Preloader);

			// Installing shows the bar. Its values are zeroed by Reset and then filled by the
			// OnProgressChanged call in Subscribe. Any other state shows an empty preloader.
			if (_currentState == RemoteResources.ProgressState.Installing)
			{
				_preloader.PostStateMachineEvent(State.ShowProgress);
			}
			else
			{
				_preloader.PostStateMachineEvent(State.ShowEmpty);
			}

			// The main featured icon never gets the download badge.
			if (_currentState == RemoteResources.ProgressState.Downloading && !_viewModel.IsMainFeatured)
			{
				Show(Part.DownloadIcon);
			}
		}

		/// <summary>
		/// Handles a transition in two steps: first it undoes the look of the state being left,
		/// then it applies the new one. For example, going from Downloading to Installing at
		/// progress 0.426 hides DownloadIcon (unless main featured), sets the bar to 0.426 and both
		/// texts to 43%, then posts ShowStartAnimation. Leaving Installing posts
		/// ShowFinishAnimation. Notifications with an unchanged state are ignored.
		/// </summary>
		private void OnProgressStateChanged()
		{
			var vm = _viewModel;
			if (vm == null || vm.IgnoreProgress || _currentState == vm.GameModel.ProgressState)
				return;

			var oldState = _currentState;
			_currentState = vm.GameModel.ProgressState;

			if (oldState == RemoteResources.ProgressState.Downloading)
			{
				if (!_viewModel.IsMainFeatured)
				{
					Hide(Part.DownloadIcon);
				}
			}

			else if (oldState == RemoteResources.ProgressState.Installing)
			{
				_preloader.PostStateMachineEvent(State.ShowFinishAnimation);
			}

			if (_currentState == RemoteResources.ProgressState.Installing)
			{
				_progressBar.Numeric.Value = _viewModel.GameModel.Progress;
			    _progressText.Text =
			        _progressTextFinish.Text = (_viewModel.GameModel.Progress * 100).ToString("F0") + "%";

                _preloader.PostStateMachineEvent(State.ShowStartAnimation);
            }
			else if (_currentState == RemoteResources.ProgressState.Downloading && !_viewModel.IsMainFeatured)
			{
				Show(Part.DownloadIcon);
			}
		}

		private void OnProgressChanged()
		{
			var vm = _viewModel;
			if (vm == null || vm.IgnoreProgress)
				return;

			// Only the Installing state moves the bar. Progress events in any other state change
			// nothing on screen.
			if (_currentState == RemoteResources.ProgressState.Installing)
			{
				_progressBar.Numeric.Value = _viewModel.GameModel.Progress;
			    _progressText.Text = _progressTextFinish.Text = (_viewModel.GameModel.Progress * 100).ToString("F0") +
			                                                    "%";
			}
		}

		/// <summary>
		/// Does nothing if no tooltip has been shown yet, since the overlay is only created on the
		/// first request.
		/// </summary>
		public void HideImmediatelyLockOverlay()
		{
			if (_lockOverlay != null)
				_lockOverlay.MovingPart_Default();
		}

		public Evtero.Scene.V3.AbstractNode GetIconNode()
		{
			return (Evtero.Scene.V3.AbstractNode)_iconSceneObject;
		}

		private void OnTooltipRequested(string text)
		{
			CreateLockOverlay().WithText(text).MovingPart_ShowElement();
		}

		/// <summary>
		/// The overlay is attached under the SimpleLock part's first component.
		/// </summary>
		private LockLevelOverlay CreateLockOverlay()
		{
			if (_lockOverlay == null)
			{
				_lockOverlay = _remoteUiFactory.CreateAndInitialize<LockLevelOverlay>();
				Get<SceneObject>(Part.SimpleLock).AddChild(_lockOverlay);
			}
			return _lockOverlay;
		}

		/// <summary>
		/// Returns every top-level part to hidden and inactive, and resets the progress display to
		/// 0 and 0%. The lock overlay is told to hide.
		/// </summary>
		private void Reset()
		{
			foreach (var view in Views)
				view.Active = view.Visible = false;

			if (_lockOverlay != null)
				_lockOverlay.MovingPart_HideElement();

			_progressBar.Numeric.Value = 0;
		    _progressText.Text =
		        _progressTextFinish.Text = "0%";
		}
		/// <summary>
		/// The lock badges are exclusive, with this priority: coming soon, then pay to unlock, then
		/// locked, then Facebook. A game that is both locked and pay-to-unlock shows only Lock.
		/// </summary>
		private void ShowParts(GameIconViewModel vm)
		{
			if (vm.GameModel.IsComingSoon)
				Show(Part.ComingSoon);
			else if (vm.GameModel.IsPayToUnlock)
				Show(Part.Lock);
			else if (vm.GameModel.IsLocked)
				Show(Part.SimpleLock);
			else if (vm.GameModel.IsFacebookUnlock)
				Show(Part.FacebookLock);

			if (vm.GameModel.IsNew)
				Show(Part.New);

			// This reduces to: maintenance is shown unless the icon is in free-spins mode and the
			// game is coming soon. For example, maintenance in free spins for a game that is not
			// coming soon is shown; the same case for a coming-soon game is hidden.
			if ((vm.GameModel.IsMaintenance && !vm.IsFreeSpinsMode) || (vm.GameModel.IsMaintenance && vm.IsFreeSpinsMode && !vm.GameModel.IsComingSoon))
				Show(Part.Maintenance);

			// The gift badge appears only in free-spins mode, and never together with the
			// coming-soon state.
			if (vm.GameModel.IsGiftComingSoon && vm.IsFreeSpinsMode && !vm.GameModel.IsComingSoon)
				Show(Part.GiftSpins);
		}

		/// <summary>
		/// Coming-soon games get a Saturation effect with saturation set to 0. Otherwise any effect
		/// left from an earlier call is cleared, because the sprite object is reused across SetData
		/// calls.
		/// </summary>
		private void SetIcon(SpriteFrameSheet sprite, bool isComingSoon)
		{
			_iconSceneObject.SpriteFrameSheet = sprite;
		    if (isComingSoon)
		    {
		        _iconSceneObject.Effect = new Saturation(_iconSceneObject.RenderSupport);
		        _iconSceneObject.ImageModel.Saturation = 0f;
		    }
            else if (_iconSceneObject.Effect != null)
                _iconSceneObject.Effect = null;

            // Centres the sprite using the first frame's size. A 160x100 frame in a 200x150 parent
            // lands at (20, 25). A frame larger than its parent gives negative offsets.
            var spriteSize = sprite.GetFrames()[0].Dimension;
			var parentSize = _iconSceneObject.SceneParent.Model.Size;
			var newPosition = new Vector2D((parentSize.Width - spriteSize.Width) / 2, (parentSize.Height - spriteSize.Height) / 2);
			_iconSceneObject.Model.Position = newPosition;

		    // The opposite swap to SetLoading: after either call, exactly one of the sprite and
		    // the loading view is visible.
		    _iconLoadingView.Visible = _iconLoadingView.Active = false;
            _iconSceneObject.Visible = _iconSceneObject.Active = true;
        }

	    private void SetLoading()
	    {
            _iconSceneObject.Visible = _iconSceneObject.Active = false;
            _iconLoadingView.Visible = _iconLoadingView.Active = true;
	    }

		/// <summary>
		/// Progress handlers are attached only when the model can show progress, and each one runs
		/// once first so the view matches the current values. The Refreshed and tooltip handlers
		/// are attached in every case.
		/// </summary>
		private void Subscribe(GameIconViewModel vm)
		{
			if (vm != null)
			{
				if (vm.GameModel.CanShowProgress)
				{
					OnProgressStateChanged();
					vm.GameModel.ProgressStateChanged += OnProgressStateChanged;

					OnProgressChanged();
					vm.GameModel.ProgressChanged += OnProgressChanged;
				}

				vm.GameModel.Refreshed += OnRefreshed;

				vm.TooltipRequested += OnTooltipRequested;
			}
		}

		/// <summary>
		/// Removes all four handlers without checking whether they were added; removing a handler
		/// that was never added does nothing for C# events.
		/// </summary>
		private void Unsubscribe(GameIconViewModel vm)
		{
			if (vm != null)
			{
				vm.GameModel.ProgressChanged -= OnProgressChanged;
				vm.GameModel.ProgressStateChanged -= OnProgressStateChanged;
				vm.GameModel.Refreshed -= OnRefreshed;

				vm.TooltipRequested -= OnTooltipRequested;
			}
		}

		/// <summary>
		/// Returns the first component inside the named part's wrapper. The cast goes through
		/// object because T is a type parameter, and a wrong T throws InvalidCastException.
		/// </summary>
		private T Get<T>(FastString component)
			where T : SceneObject
		{
			return (T)(object)_components[component].Components.All[0];
		}

		private void Show(FastString component)
		{
			var partSo = _components[component];
			partSo.Active = partSo.Visible = true;
		}

		private void Hide(FastString component)
		{
			var partSo = _components[component];
			partSo.Active = partSo.Visible = false;
		}

        /// <summary>
        /// Registers obj in the game's ownership table under this view, so that Dispose disposes
        /// it. The list for this view is created on first use.
        /// </summary>
        public T AddOwnerhip<T>(T obj) where T : IDisposable
        {
            var ds = _game.DisposableOwnershipTable.GetOrCreateValue(this);
            ds.Add(obj);
            return obj;
        }

        T IDisposableOwner.AddOwnership<T>(T obj) => AddOwnerhip(obj);

        /// <summary>
        /// Takes obj out of the list without disposing it. An empty entry is created if none
        /// existed.
        /// </summary>
        public T RemoveOwnership<T>(T obj) where T : IDisposable
        {
            var ds = _game.DisposableOwnershipTable.GetOrCreateValue(this);
            ds.Remove(obj);
            return obj;
        }
        
		public IReadOnlyList<SceneObject> Views { get; private set; }
		IReadOnlyList<GameComponent> IScrollItem.Views => Views;
		public Size ItemSize { get; private set; }
	}
}
