/*
 * Runs a rotating lobby banner carousel. Init takes a linked list of posters and puts the first
 * poster's banner node into the center container; with two or more posters it also builds one page
 * indicator per poster and starts an auto-rotation timer. A swipe, or the timer for the forward
 * direction, runs ShowNext or ShowPrev; these put the neighbour banner into a side container, post
 * a state to PlaceItem, and when that state's enter action is done they swap the current node and
 * call OnBannerShown. A one-slot AsyncSemaphore is taken when a rotation starts and released only
 * in OnBannerShown, so rotations happen one at a time. A tap on a clickable poster raises
 * BannerClicked, and each poster shown raises PosterShown together with the next poster that has a
 * message.
 */
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Nito.AsyncEx;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Arena.Arena.Banner.View
{
  [SceneResource("Lobby/sceneBanner@.object", ScreenConstructor.ByUIFactory, ContentSystem.Scenes.SceneVersion.Version2)]
  public class StickyBanner : UIControlV3
  {
    protected static readonly Logger Log = LogManager.Default.GetLogger(nameof (StickyBanner));
    protected readonly UIFactory _uiFactory;
    protected readonly AbstractState _leftState;
    protected readonly AbstractState _rightState;
    protected readonly List<LobbyBannerIndicator> _indicators;
    /// <summary>
    /// One slot: held from the start of ShowNext or ShowPrev until OnBannerShown finishes that
    /// rotation.
    /// </summary>
    protected readonly AsyncSemaphore _semaphore = new AsyncSemaphore(1);
    protected readonly BannerExpirationTimerPresenter _bannerExpirationTimerPresenter;
    /// <summary>
    /// Stepped through with NextOrFirst and PreviousOrLast; the node in _current is the poster
    /// whose banner sits in _p2.
    /// </summary>
    protected LinkedList<PosterModel> _posters;
    protected GameTimer _posterRotateTimer;
    protected LinkedListNode<PosterModel> _current;
    /// <summary>
    /// True from taking the semaphore until OnBannerShown; while it is set, ProcessTapEvent ignores
    /// taps.
    /// </summary>
    private bool _isRotatingAnimation;

    /// <summary>
    /// Both events start with an empty handler, so they are raised below without a null check.
    /// </summary>
    public event Action<UserMessageModel, LobbyBannerClickData> BannerClicked = (a, b) => {};

    public event Action<UserMessageModel, UserMessageModel> PosterShown = (a, b) => {};

    public ControlNode _banner;

    public ControlNode _bannerTimer;

    public WidgetNode _placeItem;

    public ControlNode _shadowIndicator;

    public ControlNode _indicatorContainer;

    public ControlNode _bannerBorder;

    public BitmapTextNode _txtBannerTimer;

    public BitmapTextNode _txtTimerPromo;

    public ControlNode _setTxtTimerBaner;

    /// <summary>
    /// _p2 holds the banner on show, _p3 takes the next banner during ShowNext, and _p1 takes the
    /// previous banner during ShowPrev.
    /// </summary>
    public ContainerNode _p3;

    public ContainerNode _p2;

    public ContainerNode _p1;

    public BitmapTextNode _newGameTxt;

    public BitmapTextNode _featuredTxt;

    public BitmapTextNode _exclusiveTxt;

    public BitmapTextNode _hotTodayTxt;

    public BitmapTextNode _vipOnlyTxt;

    public BitmapTextNode _plural_day_zero;

    public BitmapTextNode _plural_day_one;

    public BitmapTextNode _plural_day_two;

    public BitmapTextNode _plural_day_few;

    public BitmapTextNode _plural_day_many;

    public BitmapTextNode _plural_day_other;

    public StickyBanner(
      ContainerNode node,
      UIFactory uiFactory,
      IHierarchicContentManager contentManager,
      BannerExpirationTimerPresenter.Factory bannerExpirationTimerFactory)
      : base((AbstractNode) node, contentManager)
    {
      _uiFactory = uiFactory;
      _posters = new LinkedList<PosterModel>();
      _indicators = new List<LobbyBannerIndicator>();
      // These nodes and _placeItem are read in the constructor body, so InitializeComponents must
      // already have filled them by this point.
      _bannerExpirationTimerPresenter = bannerExpirationTimerFactory(new BannerTimerViewObjects()
      {
        TimerContainer = _bannerTimer,
        TimerTextField = _txtBannerTimer,
        TimerPromoTextField = _txtTimerPromo
      });
      _leftState = _placeItem.StateMachine.FindStateById("left");
      this._rightState = _placeItem.StateMachine.FindStateById("right");
    }

    public void Init(LinkedList<PosterModel> posters)
    {
      _posters = posters;
      _shadowIndicator.Visible = false;
      _placeItem.Disabled = false;
      // Needs a non-empty list, because _current is taken from First and dereferenced at once.
      _placeItem.TouchEvent += new Action<WidgetNode, AbstractTouchEvent>(OnTouchEvent);_current = _posters.First;
      _p2.AddChild(_current.Value.Banner.Node);
      // A single poster gets no indicators and no timer, and ShowNext and ShowPrev return early
      // for it.
      if (_posters.Count > 1)
      {
        InitIndicators(_posters.Count);
        _shadowIndicator.Visible = true;
        // Each poster's Index selects its indicator, so indexes must run from 0 to Count-1.
        _indicators[_current.Value.Index].Indicator_ShowOn();
        InitRotateTimer();
      }
      _bannerExpirationTimerPresenter.HandleBannerShown(_current.Value);
      RaisePosterShownEvent();
      // The touch bounds are set to the touchable area, so swipes and taps are read over that
      // region.
      _placeItem.BoundingRect = _placeItem.TouchableArea;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        Log.Debug("Dispose banner");
        // Unsubscribing here stops swipes or taps from starting a rotation on a disposed control.
        _placeItem.TouchEvent -= new Action<WidgetNode, AbstractTouchEvent>(OnTouchEvent);
        _bannerExpirationTimerPresenter.Dispose();
        _semaphore.Release();
        // Stopping the timer keeps ShowNext from firing after disposal.
        StopRotateTimer();
        if (_current != null)
          _p2.RemoveChild(_current.Value.Banner.Node);
      }
      base.Dispose(disposing);
    }

    private void InitIndicators(int count)
    {
      for (int index = 0; index < count; ++index)
      {
        LobbyBannerIndicator element = _uiFactory.CreateAndInitialize<LobbyBannerIndicator>();
        Rectangle boundingRect = element.BoundingRect;
        // Centres the row using integer division. For example, a container 200 wide with three
        // indicators 20 wide gives (200-60)/2 = 70, which puts them at x = 70, 90 and 110.
        int leftMargin = (_indicatorContainer.BoundingRect.Width - boundingRect.Width * count) / 2;
        element.TransformModel.Position = new Vector2D((float) (leftMargin + index * boundingRect.Width), 0.0f);
        _indicatorContainer.AddChild(element);
        ContainerNode node = new ContainerNode(_indicatorContainer.Game, 0);
        node.Id = "LobbyBannerIndicator_" + index.ToString();
        element.AddChild(node);
        _indicators.Add(element);
      }
    }

    private async void ShowNext()
    {
      if (_posters.Count < 2)
        return;
      // Waits until any earlier rotation has released the slot in OnBannerShown.
      await _semaphore.WaitAsync();
      // Makes the rest of the method run as a later continuation instead of inline inside the
      // timer or touch handler that called it.
      await Task.Yield();
      _isRotatingAnimation = true;
      _bannerExpirationTimerPresenter.HandleBannerHidden();
      // Auto-rotation is paused for the animation and restarted by OnBannerShown with the new
      // poster's rotation time.
      StopRotateTimer();
      LobbyBannerIndicator currentIndicator = _indicators[_current.Value.Index];
      LobbyBannerIndicator nextIndicator = _indicators[_current.NextOrFirst().Value.Index];
      currentIndicator.Indicator_ShowOff();
      nextIndicator.Indicator_ShowOn();
      _p3.AddChild(_current.NextOrFirst().Value.Banner.Node);
      // Declared as null first so the lambda can remove itself from Done and run only once.
      Action callback = null;
      callback =(Action) (() =>
      {
        _rightState.EnterAction.Done-= callback;
        // Both nodes are removed while _current still points to the old poster. After the advance,
        // OnBannerShown puts the new current banner back into _p2.
        _p2.RemoveChild(_current.Value.Banner.Node);
        _p3.RemoveChild(_current.NextOrFirst().Value.Banner.Node);
        _current = _current.NextOrFirst();
        OnBannerShown(_current.Value);
      });
      _rightState.EnterAction.Done += callback;
      // Moving PlaceItem to the "right" state runs the slide; the callback above fires when that
      // state's enter action is done.
      PlaceItem_Right();
    }

    private async void ShowPrev()
    {
      if (_posters.Count < 2)
        return;
      await _semaphore.WaitAsync();
      await Task.Yield();
      _isRotatingAnimation = true;
      _bannerExpirationTimerPresenter.HandleBannerHidden();
      StopRotateTimer();
      LobbyBannerIndicator currentIndicator = _indicators[_current.Value.Index];
      LobbyBannerIndicator previousIndicator = _indicators[_current.PreviousOrLast().Value.Index];
      currentIndicator.Indicator_ShowOff();
      previousIndicator.Indicator_ShowOn();
      // Mirror of ShowNext: the previous banner goes into _p1, and the "left" state's completion
      // finishes the swap.
      _p1.AddChild(_current.PreviousOrLast().Value.Banner.Node);
      Action callback = null;
      callback =(Action)(() =>
      {
        _leftState.EnterAction.Done-= callback;
        _p1.RemoveChild(_current.PreviousOrLast().Value.Banner.Node);
        _p2.RemoveChild(_current.Value.Banner.Node);
        _current = _current.PreviousOrLast();
        OnBannerShown(_current.Value);
      });
      _leftState.EnterAction.Done += callback;
      PlaceItem_Left();
    }

    /// <summary>
    /// Ends a rotation: it centres PlaceItem, restarts the timer for the new poster, raises events
    /// and releases the semaphore last, so the next rotation waits until all of this has run.
    /// </summary>
    protected void OnBannerShown(PosterModel posterModel)
    {
      _p2.AddChild(posterModel.Banner.Node);
      PlaceItem_Center();
      InitRotateTimer();
      RaisePosterShownEvent();
      _bannerExpirationTimerPresenter.HandleBannerShown(posterModel);
      _isRotatingAnimation = false;
      _semaphore.Release();
    }

    private void InitRotateTimer()
    {
      StopRotateTimer();
      // Cleared so that a poster with a zero rotation time leaves no timer behind, and
      // StopRotateTimer then does nothing.
      _posterRotateTimer = null;
      // A RotationTime of zero means this poster stays until the user swipes.
      if (_current.Value.RotationTime == 0.0) return;
      _posterRotateTimer = new GameTimer((float) (_current.Value.RotationTime), _sceneObject.Game.FramePulse);
      // Each elapse starts a forward rotation, and OnBannerShown makes a new timer from the next
      // poster's own time.
      _posterRotateTimer.Elapsed += ShowNext;
      _posterRotateTimer.Start();
    }

    protected void StopRotateTimer()
    {
      if (_posterRotateTimer == null)
        return;
      _posterRotateTimer.Elapsed -= ShowNext;
      _posterRotateTimer.Stop();
    }

    /// <summary>
    /// Swipes are always accepted, but only left and right start a rotation. Taps and long touches
    /// go to ProcessTapEvent and are accepted. Any other event is neither handled nor accepted.
    /// </summary>
    private void OnTouchEvent(WidgetNode widget, AbstractTouchEvent e)
    {
      SwipeEvent swipeEvent = e as SwipeEvent;
      if (swipeEvent != null)
      {
        switch (swipeEvent.Direction)
        {
          case Evtero.Input.SwipeDirection.Left:
            Log.Debug("Show next banner");
            ShowNext();
            break;
          case Evtero.Input.SwipeDirection.Right:
            Log.Debug("Show prev banner");
            ShowPrev();
            break;
        }
        e.Accept();
      }
      else
      {
        if (!(e is TapEvent) && !(e is LongTouchEvent))
          return;
        ProcessTapEvent(e);
        e.Accept();
      }
    }

    private void ProcessTapEvent(AbstractTouchEvent e)
    {
      // Taps are ignored during a slide and for posters whose Mode is not BannerClicked.
      if (_current == null || _current.Value.Mode != PosterType.BannerClicked || _isRotatingAnimation)
        return;
      // The screen point is changed to PlaceItem local coordinates and cut down to whole numbers
      // before it is sent to listeners.
      Vector2D vector2D = _placeItem.CalculateWorldToLocal(new Vector2D((float) e.Touch.Location.X, (float) e.Touch.Location.Y));
      BannerClicked(_current.Value.Poster, new LobbyBannerClickData()
      {
        TouchPoint = new Point((int) vector2D.X, (int) vector2D.Y),
        TouchZoneRectangle = _placeItem.TouchableArea
      });
    }

    private void RaisePosterShownEvent()
    {
      // No event is raised when the shown poster has no message.
      if (_current.Value.Poster == null)
        return;
      UserMessageModel currentPoster = _current.Value.Poster;
      LinkedListNode<PosterModel> nextElement = _current.NextOrFirst();
      // Skips entries without a message. With A (message), B (none), C (message) and A current,
      // the event reports A and C. If A is the only entry with a message and NextOrFirst keeps
      // cycling, the walk returns to A itself.
      while (nextElement.Value.Poster == null)
        nextElement = nextElement.NextOrFirst();
      UserMessageModel nextPoster = nextElement.Value.Poster;
      PosterShown(currentPoster, nextPoster);
    }

    /// <summary>
    /// Each method posts the named state-machine event to PlaceItem or BannerBorder.
    /// </summary>
    public void PlaceItem_Center()
    {
      _placeItem.PostStateMachineEvent("center");
    }

    public void PlaceItem_Left()
    {
      _placeItem.PostStateMachineEvent("left");
    }

    public void PlaceItem_Right()
    {
      _placeItem.PostStateMachineEvent("right");
    }

    public void BannerBorder_Default()
    {
      _bannerBorder.PostStateMachineEvent("default");
    }

    public void BannerBorder_NewGame()
    {
      _bannerBorder.PostStateMachineEvent("NewGame");
    }

    public void BannerBorder_Featured()
    {
      _bannerBorder.PostStateMachineEvent("Featured");
    }

    public void BannerBorder_Exclusive()
    {
      _bannerBorder.PostStateMachineEvent("Exclusive");
    }

    public void BannerBorder_HotToday()
    {
      _bannerBorder.PostStateMachineEvent("HotToday");
    }

    public void BannerBorder_VipOnly()
    {
      _bannerBorder.PostStateMachineEvent("VipOnly");
    }

    /// <summary>
    /// Nodes are found by id from parents found earlier, such as PlaceItem inside Banner and the p
    /// containers inside PlaceItem, so this order must be kept.
    /// </summary>
    protected override void InitializeComponents()
    {
      _banner = _sceneObject.FindById<ControlNode>("Banner");
      _bannerTimer = _sceneObject.FindById<ControlNode>("BannerTimer");
      _placeItem = _banner.FindById<WidgetNode>("PlaceItem");
      _shadowIndicator = _banner.FindById<ControlNode>("ShadowIndicator");
      _indicatorContainer = _banner.FindById<ControlNode>("IndicatorContainer");
      _bannerBorder = _banner.FindById<ControlNode>("BannerBorder");
      _txtBannerTimer = _bannerTimer.FindById<BitmapTextNode>("TxtBannerTimer");
      _txtTimerPromo = _bannerTimer.FindById<BitmapTextNode>("TxtTimerPromo");
      _setTxtTimerBaner = _bannerTimer.FindById<ControlNode>("setTxtTimerBaner");
      _p3 = _placeItem.FindById<ContainerNode>("p3");
      _p2 = _placeItem.FindById<ContainerNode>("p2");
      _p1 = _placeItem.FindById<ContainerNode>("p1");
      _newGameTxt = _bannerBorder.FindById<BitmapTextNode>("newGameTxt");
      _featuredTxt = _bannerBorder.FindById<BitmapTextNode>("featuredTxt");
      _exclusiveTxt = _bannerBorder.FindById<BitmapTextNode>("exclusiveTxt");
      _hotTodayTxt = _bannerBorder.FindById<BitmapTextNode>("hotTodayTxt");
      _vipOnlyTxt = _bannerBorder.FindById<BitmapTextNode>("vipOnlyTxt");
      _plural_day_zero = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_zero");
      _plural_day_one = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_one");
      _plural_day_two = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_two");
      _plural_day_few = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_few");
      _plural_day_many = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_many");
      _plural_day_other = _setTxtTimerBaner.FindById<BitmapTextNode>("plural_day_other");
      base.InitializeComponents();
    }
  }
}
