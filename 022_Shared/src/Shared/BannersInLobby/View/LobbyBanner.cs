/*
 * Runs a lobby banner carousel that shows an optional featured-game icon followed by web-loaded
 * poster images, rotating them on a repeating timer and on left or right swipes. Init loads the
 * images one after another, builds the poster list and attaches the first entry to the centre slot
 * p2. With more than one entry it also builds one indicator per entry and starts the timer.
 * ShowNext and ShowPrev put the neighbouring poster into p3 or p1, post a "right" or "left" event
 * to PlaceItem's state machine, and swap the neighbour into p2 when that state's enter action
 * reports Done. A one-slot semaphore keeps these slides from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Evtero.States;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.BannerInLobby.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using Nito.AsyncEx;

namespace BRITEVEX.Shared.BannerInLobby.View
{
	[SceneResource("Lobby/sceneBanner@.object", ScreenConstructor.SceneObject)]
	public class LobbyBanner : UIControl
	{
		private readonly WebImageLoader _webImageLoader;
		private readonly UIFactory _uiFactory;
		private readonly GameIconViewModelBuilder _gameIconViewModelBuilder;
		private readonly GameIconFactory _iconFactory;
		
		private GameTimer _posterRotateTimer;
		/// <summary>
		/// Taken at the start of a slide and released only in that slide's Done callback or in
		/// Dispose, so timer and swipe transitions run one at a time.
		/// </summary>
		private readonly AsyncSemaphore _semaphore = new AsyncSemaphore(1);

		/// <summary>
		/// The enter actions of these PlaceItem states signal the end of a slide; the lookups need
		/// _placeItem to be assigned before this constructor body runs.
		/// </summary>
		private readonly AbstractState _leftState;
		private readonly AbstractState _rightState;
		/// <summary>
		/// Completes with the number of posters, including zero, once Init finishes; Dispose
		/// cancels it.
		/// </summary>
		private readonly TaskCompletionSource<int> _postersReadyTcs;

		/// <summary>
		/// The featured game comes first with Index 0, then the loaded posters; each Index is also
		/// the position of its entry in _indicators.
		/// </summary>
		private readonly LinkedList<PosterModel> _posters;
		private readonly List<LobbyBannerIndicator> _indicators;
		/// <summary>
		/// The node whose scene object sits in p2; it stays null when Init finds nothing to show.
		/// </summary>
		private LinkedListNode<PosterModel> _current;
		private bool _disposed;
		
		protected SceneObject _banner;
		protected SceneObject _indicatorContainer;
		protected SceneObject _shadowIndicator;
		protected SceneObject _placeItem;
		protected SceneObject _p1;
		protected SceneObject _p2;
		protected SceneObject _p3;
		
		public event Action<Poster> BannerClicked = delegate { };

		public event Action<GameIconViewModel> GameClicked = delegate { };

		public event Action<GameModel> GameLongTap = delegate { };

		public Task<int> PostersReadyTask
		{
			get { return _postersReadyTcs.Task; }
		}
		
		public GameIconViewModel FeatureGameVm
		{
			get; set;
		}

		public class PosterModel
		{
			public readonly int Index;
			public readonly SceneObject SceneObject;
			public readonly PosterType Mode;
			public readonly Poster Poster;

			public PosterModel(Poster poster, int index, SceneObject sceneObject, PosterType mode)
			{
				Poster = poster;
				Index = index;
				SceneObject = sceneObject;
				Mode = mode;
			}
		}

		public LobbyBanner(SceneObject sceneObject, WebImageLoader webImageLoader, UIFactory uiFactory,
			GameIconViewModelBuilder gameIconViewModelBuilder, Func<GameIconFactory> iconFactoryFunc) : base(sceneObject)
		{
			_webImageLoader = webImageLoader;
			_uiFactory = uiFactory;
			_gameIconViewModelBuilder = gameIconViewModelBuilder;
			_iconFactory = iconFactoryFunc();
			_posters = new LinkedList<PosterModel>();
			_indicators = new List<LobbyBannerIndicator>();
			_leftState = _placeItem.StateMachine.FindStateById("left");
			_rightState = _placeItem.StateMachine.FindStateById("right");
			_postersReadyTcs = new TaskCompletionSource<int>();
		}

		protected override void Dispose(bool disposing)
		{
			// Set first, so an Init still awaiting image loads stops at its next check and
			// disposes its own images.
			_disposed = true;
			if (disposing)
			{
				_postersReadyTcs.TrySetCanceled();
				_semaphore.Release();
				if (_posterRotateTimer != null)
				{
					_posterRotateTimer.Elapsed -= ShowNext;
					_posterRotateTimer.Stop();
				}
				
				if (_current != null)
				{
					// The current poster is detached from p2 before every poster scene object is
					// disposed.
					_p2.RemoveChild(_current.Value.SceneObject);
				}

				foreach (var item in _posters.ToArray())
				{
					item.SceneObject.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitIndicators(int count)
		{
			for (int i = 0; i < count; i++)
			{
				LobbyBannerIndicator ind = _uiFactory.CreateAndInitialize<LobbyBannerIndicator>();
				Size s = ind.Model.Size;
				// The indicator row is centred with integer division: a container 200 wide with
				// four indicators 20 wide gives x = (200 - 80) / 2 = 60, so they are placed at 60,
				// 80, 100 and 120.
				int x = (_indicatorContainer.Model.Size.Width - s.Width * count) / 2;
				ind.Model.Position = new Vector2D(x + i * s.Width, 0);
				_indicatorContainer.AddChild(ind);
				_indicators.Add(ind);
			}
		}

		public async void Init(GameModel featuredGame, Poster[] configs, int rotationInterval)
		{
			_shadowIndicator.Visible = false;
			
			List<Tuple<Poster, WebImageSceneObject>> toLoad = new List<Tuple<Poster, WebImageSceneObject>>();
			if (configs.Length > 0)
			{
				toLoad.AddRange(configs.Select(c => new Tuple<Poster, WebImageSceneObject>(c, new WebImageSceneObject(_sceneObject.Game, _webImageLoader, true))));
				
				// Images load one after another, and _disposed is checked after each await so a
				// disposed banner stops early.
				foreach (var img in toLoad)
				{
					await img.Item2.LoadImageAsync(img.Item1.Url);
					if (_disposed) break;
				}

				if (_disposed)
				{
					foreach (var img in toLoad)
					{
						img.Item2.Dispose();
					}

					return;
				}

				await SwitchContext.To(_sceneObject.Game);
			}
			
			if (_disposed) return;

			int idx = 0;

			// The featured entry has no Poster, so tapping it never raises BannerClicked; its
			// clicks and long taps go out through the view model's events instead.
			if (featuredGame != null)
			{
				var f = _gameIconViewModelBuilder.Build(featuredGame);
				f.IsMainFeatured = true;
				f.Clicked += g => GameClicked(g);
				f.LongTap += g => GameLongTap(g);
				FeatureGameVm = f;
				var iconSceneObject = _iconFactory.CreateIcon(f);
				iconSceneObject.View.AddMask();
				FeaturedGameInsideBanner poster = _uiFactory.CreateAndInitialize<FeaturedGameInsideBanner>();
				poster.SetIcon(iconSceneObject);
				_posters.AddLast(new PosterModel(null, idx++, poster, PosterType.FeaturedGame));
			}
			
			// Images without a SpriteFrameSheet are skipped, and idx only advances for entries
			// that are added, so indices stay contiguous.
			foreach (var res in toLoad.Where(p => p.Item2.SpriteFrameSheet != null))
			{
				_posters.AddLast(new PosterModel(res.Item1, idx++, res.Item2, PosterType.Poster));
			}

			// With nothing to show, the banner stays untouchable and no timer is created.
			if (_posters.Count == 0)
			{
				_postersReadyTcs.TrySetResult(_posters.Count);
				return;
			}

			_placeItem.IsTouchable = true;
			_placeItem.TouchEvent += OnTouchEvent;

			_current = _posters.First;
			_p2.AddChild(_current.Value.SceneObject);
			// A single poster gets no indicators and no timer; ShowNext and ShowPrev return early
			// for it.
			if (_posters.Count > 1)
			{
				InitIndicators(_posters.Count);
				_shadowIndicator.Visible = true;
				_indicators[_current.Value.Index].Indicator_ShowOn();
				_posterRotateTimer = new GameTimer(rotationInterval, _sceneObject.FramePulse, GameTimer.TimerMode.Repeatable);
				_posterRotateTimer.Elapsed += ShowNext;
				_posterRotateTimer.Start();
			}
			_postersReadyTcs.TrySetResult(_posters.Count);
		}

		/// <summary>
		/// The timer is stopped while a slide is in progress. With posters A, B, C and C current,
		/// NextOrFirst wraps to A.
		/// </summary>
		private async void ShowNext()
		{
			if (_posters.Count < 2)
			{
				return;
			}

			await _semaphore.WaitAsync();
			
			_posterRotateTimer.Stop();

			_indicators[_current.Value.Index].Indicator_ShowOff();
			_indicators[_current.NextOrFirst().Value.Index].Indicator_ShowOn();
			
			_p3.AddChild(_current.NextOrFirst().Value.SceneObject);
			
			// The delegate is assigned to a variable first so it can remove itself from Done and
			// run only once.
			Action callback = null;
			callback += delegate
			{
				_rightState.EnterAction.Done -= callback;
				// The old poster is detached from p2 and the neighbour from p3 before _current
				// advances. The new current is then re-attached to p2 and the banner recentred;
				// the timer restarts and the semaphore is released last.
				_p2.RemoveChild(_current.Value.SceneObject);
				_p3.RemoveChild(_current.NextOrFirst().Value.SceneObject);
				_current = _current.NextOrFirst();
				_p2.AddChild(_current.Value.SceneObject);
				PlaceItem_Center();
				_posterRotateTimer.Start();
				_semaphore.Release();
			};
			_rightState.EnterAction.Done += callback;
			
			PlaceItem_Right();
		}

		/// <summary>
		/// Mirrors ShowNext, using p1, the left state and PreviousOrLast.
		/// </summary>
		private async void ShowPrev()
		{
			if (_posters.Count < 2)
			{
				return;
			}
			
			await _semaphore.WaitAsync();
			
			_posterRotateTimer.Stop();
			
			_indicators[_current.Value.Index].Indicator_ShowOff();
			_indicators[_current.PreviousOrLast().Value.Index].Indicator_ShowOn();
			
			_p1.AddChild(_current.PreviousOrLast().Value.SceneObject);
			
			Action callback = null;
			callback += delegate
			{
				_leftState.EnterAction.Done -= callback;
				_p1.RemoveChild(_current.PreviousOrLast().Value.SceneObject);
				_p2.RemoveChild(_current.Value.SceneObject);
				_current = _current.PreviousOrLast();
				_p2.AddChild(_current.Value.SceneObject);
				PlaceItem_Center();
				_posterRotateTimer.Start();
				_semaphore.Release();
			};
			_leftState.EnterAction.Done += callback;
			
			PlaceItem_Left();
		}

		/// <summary>
		/// A left swipe shows the next poster and a right swipe the previous one. A tap or long
		/// touch raises BannerClicked only for a web poster, and the event is accepted either way.
		/// </summary>
		private void OnTouchEvent(SceneObject so, AbstractTouchEvent e)
		{
			var swipeEv = e as SwipeEvent;
			if (swipeEv != null)
			{
				switch (swipeEv.Direction)
				{
					case SwipeDirection.Left:
						ShowNext();
						break;
					case SwipeDirection.Right:
						ShowPrev();
						break;
				}
			}
			else if (e is TapEvent || e is LongTouchEvent)
			{
				if (_current != null && _current.Value.Mode == PosterType.Poster)
				{
					BannerClicked(_current.Value.Poster);
				}
				e.Accept();
			}
		}

		/// <summary>
		/// ShowNext and ShowPrev rely on these "right" and "left" events entering _rightState and
		/// _leftState, whose Done events finish the slide.
		/// </summary>
		public void PlaceItem_Right()
		{
			_placeItem.StateMachine.PostEvent(new ParamEvent<FastString>("right"));
		}

		public void PlaceItem_Center()
		{
			_placeItem.StateMachine.PostEvent(new ParamEvent<FastString>("center"));
		}

		public void PlaceItem_Left()
		{
			_placeItem.StateMachine.PostEvent(new ParamEvent<FastString>("left"));
		}

		protected override void InitializeComponents()
		{
			// The child lookups by id fill the fields that the constructor and Init use; the base
			// initialisation runs after them.
			_banner = _sceneObject.FindById<SceneObject>("Banner");
			_indicatorContainer = _banner.FindById<SceneObject>("IndicatorContainer");
			_shadowIndicator = _banner.FindById<SceneObject>("ShadowIndicator");
			_placeItem = _banner.FindById<SceneObject>("PlaceItem");
			_p1 = _placeItem.FindById<SceneObject>("p1");
			_p2 = _placeItem.FindById<SceneObject>("p2");
			_p3 = _placeItem.FindById<SceneObject>("p3");
			
			base.InitializeComponents();
		}
	}
}
