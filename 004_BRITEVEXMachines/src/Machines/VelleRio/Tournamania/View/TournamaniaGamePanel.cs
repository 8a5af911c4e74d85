/*
 * Drives an in-game tournament side panel. It shows up to three players, the prize pool, the
 * player count and a countdown bar, and it places the player's own icon on a vertical tube
 * according to rank. Visual modes are switched by posting named events to the state machines of
 * widgets found by id in InitializeComponents. The open or closed state lives in _isPanelOpen and
 * CoveredWidth and is announced through StateChanged. ShowState picks which sub-panel the
 * container shows, and ShowRunningContest pushes a ContestInfoModel into the icons, texts, tube
 * and the nested MenuHandler, which runs the popup menu and registers on the navigation stack
 * while it is open.
 */
namespace BRITEVEX.Machines.Tournamania.View
{
    using System;
    using System.Linq;

    using Evtero;
    using Evtero.Events;
    using Evtero.Ext;
    using Evtero.Graphics;
    using Evtero.Input;
    using Evtero.MVC;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;

    using SYDENOR.Common;
    using SYDENOR.Common.Screen;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls;
    using SYDENOR.Common.UI.ModelView;

    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Games.API.Model;
    using BRITEVEX.Shared.Tournamania.Events;
    using BRITEVEX.Shared.Tournamania.Model;
    using BRITEVEX.Shared.Tournamania.Views;
    using BRITEVEX.Shared.Utils;
    using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;

    [SceneResource("IngameTournamania/sceneTournamaniaPanel@.object", ScreenConstructor.WithScreenController)]
    public class TournamaniaGamePanel : UIControl, BRITEVEX.LeftSideBar.ILeftSidePanel
    {
        #region Constants and Fields
        /// <summary>
        /// Fixed number of player slots. ShowPlayers indexes _icons directly from the contest's
        /// player list, so that list must have no more than this many entries.
        /// </summary>
        private const int PlayersCount = 3;

        /// <summary>
        /// Latest contest data from ShowRunningContest. UpdateTimer and GetPlayerIconRectangle read
        /// it, so a contest must be shown before either is used.
        /// </summary>
        private ContestInfoModel _ci;

        private TournamaniaPlayerIcon[] _icons = new TournamaniaPlayerIcon[PlayersCount];

        /// <summary>
        /// Drives the timer text and the green bar. Only the constructor that takes a
        /// ScreenController creates it.
        /// </summary>
        private TournamentProgress _progress;

        private bool _isPanelOpen;

        /// <summary>
        /// Horizontal space the panel covers while open, and 0 when minimized. It is exposed as
        /// Offset and passed to WidthChanged subscribers.
        /// </summary>
        public float CoveredWidth;

        /// <summary>
        /// The player's own icon on the tube. It is hidden while the panel is open and is moved
        /// under _userIconHolder by SetTopMostView.
        /// </summary>
        private TournamaniaOnTubeIcon _myIconHandler;

        private MenuHandler _menuHandler;

        private SoundEffectSceneObject _tick;
        /// <summary>
        /// Holds the three player icons in slot order. GetPlayerIconRectangle indexes its
        /// components in the same order as _ci.Players.
        /// </summary>
        private LinearLayout _layoutPanel;
        /// <summary>
        /// Created only by SetTopMostView. ShowState dereferences it, so SetTopMostView must run
        /// before the first ShowState.
        /// </summary>
        private SceneObject _userIconHolder;

        #endregion

        #region Widgets
        #pragma warning disable 1591
        protected SceneObject _tickSound;
        protected SceneObject _panelRoot;

            /// <summary>
            /// Кнопка разворачивания пабли.
            /// </summary>
        protected Button _openBtn;

            /// <summary>
            /// Контейнер для панелей правой и левой панели (PlayersPanel и ConnectPanel)
            /// </summary>
        protected SceneObject _panelsContainer;

            /// <summary>
            /// Место где рисуется только иконка сверху в тубе.
            /// </summary>
        protected SceneObject _tube;

            /// <summary>
            /// Кнопка закрытия пабли.
            /// </summary>
        protected Button _closeBtn;

            /// <summary>
            /// Shadow
            /// </summary>
        protected SceneObject _blackShadow;

            /// <summary>
            /// Обэект для поля PrizePool.
            /// </summary>
        protected SceneObject _touchObjectPrizePool;
        protected TextSceneObject _timerTxt;
        protected TextSceneObject _line3Txt;

            /// <summary>
            /// Поле размер призового пула.
            /// </summary>
        protected TextSceneObject _prizeTxt;
        protected ProgressBar _greenLine;
        protected SceneObject _placeItem;
        protected TextSceneObject _playersValueTxt;
        protected Button _lTButton;
        protected TextSceneObject _playersTxt;
        protected Button _connectBtn;

            /// <summary>
            /// Кнопка закрытия огданного состояния (Если ivent ends\game not eligible до)
            /// </summary>
        protected Button _okBtn;

            /// <summary>
            /// Кнопка перехода к менюшке
            /// </summary>
        protected Button _moreBtn;

            /// <summary>
            /// Корневой объект на popup меню со всеми призами, победителями и сменой режима.
            /// </summary>
        protected SceneObject _menu;

            /// <summary>
            /// Сообщения о недостающем уровне и прочие сообщения.
            /// </summary>
        protected MultilineTextSceneObject _multilineTxt;

            /// <summary>
            /// Контейнер для иконки игрока в тубе.
            /// </summary>
        protected SceneObject _userIconContainer;

            /// <summary>
            /// Линия закрывающая не занятую часть тубы.
            /// </summary>
        protected SceneObject _brownLine;

            /// <summary>
            /// Кнопка закрытия popup меню.
            /// </summary>
        protected Button _backBtn;
        protected Button _menuAllPrizesBtn;
        protected Button _menuTop3Btn;
        protected Button _menuSwitchGameBtn;
        protected Button _menuTournamania;
        protected SceneObject _redPanel;
        protected SceneObject _scrollBarContainer;
        protected SceneObject _placeItemTop3;
        protected TextSceneObject _levelRange;
        protected TextSceneObject _placeTxt;

            /// <summary>
            /// PrizeTxt на красной попэпухе
            /// </summary>
        protected TextSceneObject _redPanelPrizeTxt;
        protected SceneObject _placeItemChooseGame;
        protected SceneObject _placeItemAllPrizes;

        #pragma warning restore 1591
        #endregion

        #region Events
        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action ConnectToFacebookClicked = () => { };

        public event Action StateChanged = () => { };

        public event Action OpenTournamaniaClicked = () => { };
        #endregion

        #region Properties
        public event Action<bool> MenuChanged = param0 => { };

        /// <summary>
        /// Only a real change calls MaximizePanel or MinimizePanel, so setting the same value twice
        /// raises StateChanged once. Those methods already set _isPanelOpen, and the assignment
        /// after them keeps the field in step.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _isPanelOpen;
            }
            set
            {
                if (value != _isPanelOpen)
                {
                    if (value)
                    {
                        MaximizePanel();
                    }
                    else
                    {
                        MinimizePanel();
                    }
                    _isPanelOpen = value;
                }
            }
        }

        public Rectangle GetPlayerIconRectangle
        {
            get
            {
                // Finds the slot that holds the current player. This needs _ci set and a player
                // with IsMe among the listed players, because FindIndex returns -1 when nothing
                // matches.
                int indexOfMyIcon = Array.FindIndex(_ci.Players, pl => pl.IsMe);
                var playerIcon = (TournamaniaPlayerIcon)_layoutPanel.Components.All[indexOfMyIcon];
                // Refreshes the parent chain first, so that WorldPosition reflects the current
                // layout and not an old transform.
                playerIcon.UpdateModelsForAllParents();
                return new Rectangle(playerIcon.Model.WorldPosition, playerIcon.Model.Size);
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Chains to the main constructor, then builds the timer progress with a flag that is true
        /// when the screen ratio is at or below the 4:3 value.
        /// </summary>
        public TournamaniaGamePanel(SceneObject rootSceneObject, UIFactory uiFactory, NavigationStack navigationStack, ScreenController screenController)
            : this(rootSceneObject, uiFactory, navigationStack)
        {
            bool isAspect4X3 = screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio;
            _progress = new TournamentProgress(_timerTxt, _greenLine, isAspect4X3);
        }

        /// <summary>
        /// Wires the buttons to the panel actions, builds the three player icons in a horizontal
        /// layout under _placeItem, and creates the tube icon and the menu handler. The widget
        /// fields used here are filled by InitializeComponents, so they must already be set when
        /// this body runs.
        /// </summary>
        public TournamaniaGamePanel(SceneObject rootSceneObject, UIFactory uiFactory, NavigationStack navigationStack)
            : base(rootSceneObject)
        {
            _redPanel.AcceptAllTouchEvent();
            _panelsContainer.AcceptAllTouchEvent();
            _connectBtn.Clicked += () => ConnectToFacebookClicked();
            _openBtn.Clicked += MaximizePanel;
            _closeBtn.Clicked += MinimizePanel;
            // The OK and close buttons both minimize, and the open button maximizes. These
            // handlers call the methods directly rather than the IsOpen setter, so each click
            // reposts the show or hide event and raises StateChanged even when the state is
            // unchanged.
            _okBtn.Clicked += MinimizePanel;

            _layoutPanel = new LinearLayout(Game, LinearLayout.Direction.Horizontal);

            for (int i = 0; i < PlayersCount; i++)
            {
                var playerIcon = uiFactory.CreateAndInitialize<TournamaniaPlayerIcon>();
                // Each lambda captures its own loop-local icon, so opening one icon closes the
                // other two through PlayerIconOnOpened.
                playerIcon.Opened += () => PlayerIconOnOpened(playerIcon);
                _icons[i] = playerIcon;

                _layoutPanel.Add(playerIcon);
            }

            _placeItem.AddChild(_layoutPanel);
            _myIconHandler = uiFactory.CreateAndInitialize<TournamaniaOnTubeIcon>();

            _menuHandler = new MenuHandler(this, uiFactory, navigationStack);
            _menuHandler.OpenTournamania += () => OpenTournamaniaClicked();
            _menuHandler.StateChanged += MenuHandlerOnStateChanged;

            _lTButton.Clicked += () => OpenTournamaniaClicked();

            // Tapping the prize pool routes to the menu handler, which opens the menu on the
            // all-prizes list.
            _touchObjectPrizePool.TouchUp += (o, t, a) => _menuHandler.OnPrizePoolClick(o, t);
            _touchObjectPrizePool.IsTouchable = true;

            _tick = _tickSound.GetFirstChild<SoundEffectSceneObject>();
        }
        #endregion

        #region Methods
        public MenuHandler TournamentMenuHandler
        {
            get
            {
                return _menuHandler;
            }
        }

        /// <summary>
        /// Any menu open or close collapses all player icons before the new state is forwarded
        /// through MenuChanged.
        /// </summary>
        void MenuHandlerOnStateChanged(bool isOpen)
        {
            foreach (var icon in _icons)
            {
                icon.Close();
            }

            MenuChanged(isOpen);
        }

        /// <summary>
        /// Leaves the icon that was just opened as the only expanded one by closing every other
        /// slot.
        /// </summary>
        void PlayerIconOnOpened(TournamaniaPlayerIcon playerIcon)
        {
            foreach (var icon in _icons)
            {
                if (icon != playerIcon)
                {
                    icon.Close();
                }
            }
        }

        /// <summary>
        /// Sets the flag first because the tube icon visibility is copied from it. StateChanged is
        /// raised last, so WidthChanged wrappers read CoveredWidth after it has already been reset
        /// to 0.
        /// </summary>
        void MinimizePanel()
        {
            _isPanelOpen = false;

            _myIconHandler.Hidden = _isPanelOpen;
            CoveredWidth = 0;
            PanelRoot_HideElement();
            StateChanged();
        }

        /// <summary>
        /// Mirrors MinimizePanel for opening. The tube icon hides, and CoveredWidth becomes
        /// 0.92941177 of the container width; for example, a container 340 wide gives about 316.
        /// </summary>
        void MaximizePanel()
        {
            _isPanelOpen = true;
            _myIconHandler.Hidden = _isPanelOpen;
            CoveredWidth = _panelsContainer.Model.Size.Width * .92941177f;
            PanelRoot_ShowElement();
            StateChanged();
        }

        /// <summary>
        /// Chooses what the container shows. Any mode other than Normal hides the user icon holder
        /// and cancels the menu one step. Normal alone shows the players and maximizes the tube,
        /// while every other listed mode minimizes it. The timer variants are chosen when
        /// isContestRunning is true. An unlisted mode changes nothing beyond the first two steps.
        /// </summary>
        public void ShowState(ContestPanelMode mode, bool isContestRunning)
        {
            _userIconHolder.Hidden = mode != ContestPanelMode.Normal;

            if (mode != ContestPanelMode.Normal)
            {
                // Cancel steps back one level: from a sub-view it returns to the plain menu, and
                // otherwise it closes the menu.
                _menuHandler.Cancel();
            }

            switch (mode)
            {
                case ContestPanelMode.Normal:
                    PanelsContainer_ShowPanelWithPlayers();
                    Tube_ShowMaximized();
                    break;
                case ContestPanelMode.NoContest:
                    PanelsContainer_ShowComingSoon();
                    Tube_ShowMinimized();
                    break;
                case ContestPanelMode.ContestIsFull:
                    PanelsContainer_ShowTooPopular();
                    Tube_ShowMinimized();
                    break;
                case ContestPanelMode.LevelIsNotEnough:
                    if (isContestRunning) { PanelsContainer_ShowKeepPlayingWithTimer(); }
                    else { PanelsContainer_ShowKeepPlaying(); }
                    Tube_ShowMinimized();
                    break;
                case ContestPanelMode.Maintenance:
                    PanelsContainer_ShowUnderMaintenance();
                    Tube_ShowMinimized();
                    break;
                case ContestPanelMode.SaIsForbidden:
                    if (isContestRunning) { PanelsContainer_ShowFbConnectWithTimer(); }
                    else { PanelsContainer_ShowFbConnect(); }
                    Tube_ShowMinimized();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pushes the contest data into the views in this order: player slots, totals, tube icon,
        /// menu, tube position, brown line and timer. It throws for a null model.
        /// </summary>
        public void ShowRunningContest(ContestInfoModel ci)
        {
            if (ci == null)
            {
                throw new ArgumentNullException("ci");
            }

            _ci = ci;

            ShowPlayers();
            _playersValueTxt.Text = _ci.TotalPlayers.ToCommaSeparatedString();
            _prizeTxt.Text = _ci.Prize.ToShortenedString(4, "#,0");

            _myIconHandler.Update(ci.Me);
            _menuHandler.Update(ci);

            // Without a rank, the tube icon sits at the container height. With a rank, its Y is
            // proportional to rank over total players; for example, rank 25 of 100 in a container
            // 400 high gives Y 100.
            if (!ci.Me.HasRank)
            {
                _myIconHandler.Model.Position = new Vector2D(_myIconHandler.Model.Position.X, _userIconContainer.Model.Size.Height);
            }
            else
            {
                _myIconHandler.Model.Position = new Vector2D(
                    _myIconHandler.Model.Position.X,
                    _userIconContainer.Model.Size.Height * ((float)ci.Me.Rank / ci.TotalPlayers));
            }

            // The brown line's Y scale is 1 minus prizes over total players, clamped to 0..1. For
            // 10 prizes and 40 players it is 0.75. For 50 prizes and 40 players the raw value is
            // -0.25, which is clamped to 0.
            _brownLine.Model.Scale = new Vector2D(
                _brownLine.Model.Scale.X,
                MathHelper.Clamp(1f - ((1f * ci.PrizesCount) / ci.TotalPlayers), 0.0f, 1.0f));
            UpdateTimer();
        }

        /// <summary>
        /// Fills slots in order from _ci.Players, passing the current open state. Slots past the
        /// end of the list get null data and false, so they show empty.
        /// </summary>
        void ShowPlayers()
        {
            for (int i = 0; i < _ci.Players.Length; i++)
            {
                _icons[i].SetData(_ci.Players[i], _isPanelOpen);
            }

            for (int i = _ci.Players.Length; i < PlayersCount; i++)
            {
                _icons[i].SetData(null, false);
            }
        }

        /// <summary>
        /// The argument goes straight into IsTouchable, so true enables touches on the icons, the
        /// prize pool and the close button, and false disables them. OpenMenu passes false and
        /// CloseMenu passes true.
        /// </summary>
        public void BlockPanelTouchEvents(bool isBlock)
        {
            foreach (var icon in _icons)
            {
                icon.IsTouchable = isBlock;
            }

            _touchObjectPrizePool.IsTouchable = isBlock;
            _closeBtn.IsTouchable = isBlock;
        }

        /// <summary>
        /// Feeds the remaining and total time from _ci into TournamentProgress. The callback plays
        /// the tick for values below 6, so 5 ticks and 6 stays silent. Both _ci and _progress must
        /// be set.
        /// </summary>
        public void UpdateTimer()
        {
            _progress.Update(
                _ci.LeftToEnd,
                _ci.Duration,
                s =>
                {
                    if (s < 6)
                    {
                        _tick.Play();
                    }
                });
        }

        /// <summary>
        /// The message shows only when the level is not enough. For example, minLevel 12 with the
        /// short form gives two lines: Open from, then level 12.
        /// </summary>
        public void SetMinLevel(int minLevel, bool isEnough, bool useShortTextForm)
        {
            _multilineTxt.Visible = !isEnough;
            if (useShortTextForm)
            {
                _multilineTxt.Text = "Open from\nlevel " + minLevel;
            }
            else
            {
                _multilineTxt.Text = "Live\nTournamania\nis open from\nlevel " + minLevel;
            }
        }

        /// <summary>
        /// Shows maintenance in its form without a timer.
        /// </summary>
        public void SetMaintenanceMode()
        {
            ShowState(ContestPanelMode.Maintenance, false);
        }

        /// <summary>
        /// Moves the tube icon into a holder under topMostView, placed over _userIconContainer and
        /// given the same size. Both parent chains are refreshed first so the size and world
        /// position are current. Only the first call has any effect; later views are ignored.
        /// </summary>
        public void SetTopMostView(SceneObject topMostView)
        {
            if (_userIconHolder == null)
            {
                _userIconContainer.UpdateModelsForAllParents();
                _userIconHolder = new SceneObject(topMostView.Game, null);
                topMostView.AddChild(_userIconHolder);

                _userIconHolder.UpdateModelsForAllParents();
                _userIconHolder.Model.Size = _userIconContainer.Model.Size;
                // Converts the container's world position into topMostView's local space, so the
                // holder lands on the same screen spot.
                _userIconHolder.Model.Position = topMostView.TransformWorldToLocal(_userIconContainer.Model.WorldPosition);
                _userIconHolder.AddChild(_myIconHandler);
            }
        }

        /// <summary>
        /// Disposing the menu handler closes the menu, which also unregisters it from the
        /// navigation stack.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _menuHandler.Dispose();
            }
        }
        /// <summary>
        /// This helper and the ones after it each post one named event to one widget's state
        /// machine and change no fields.
        /// </summary>
        public void PanelRoot_ShowElement()
        {
            _panelRoot.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void PanelRoot_HideElement()
        {
            _panelRoot.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void PanelsContainer_ShowTooPopular()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTooPopular"));
        }

        public void PanelsContainer_ShowKeepPlayingWithTimer()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowKeepPlayingWithTimer"));
        }

        public void PanelsContainer_ShowPanelWithPlayers()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPanelWithPlayers"));
        }

        public void PanelsContainer_ShowFbConnectWithTimer()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFbConnectWithTimer"));
        }

        public void PanelsContainer_ShowKeepPlaying()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowKeepPlaying"));
        }

        public void PanelsContainer_ShowFbConnect()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFbConnect"));
        }

        public void PanelsContainer_ShowUnderMaintenance()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowUnderMaintenance"));
        }

        public void PanelsContainer_ShowComingSoon()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowComingSoon"));
        }

        public void BlackShadow_ShowShadow()
        {
            _blackShadow.StateMachine.PostEvent(new ParamEvent<FastString>("ShowShadow"));
        }

        public void BlackShadow_HideShadow()
        {
            _blackShadow.StateMachine.PostEvent(new ParamEvent<FastString>("HideShadow"));
        }

        /// <summary>
        /// up2 is posted when the menu opens, and up is posted when it closes.
        /// </summary>
        public void MoreBtn_Up2()
        {
            _moreBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up2"));
        }

        public void MoreBtn_Up()
        {
            _moreBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        public void Menu_ShowMenu()
        {
            _menu.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMenu"));
        }

        public void Menu_HideMenu()
        {
            _menu.StateMachine.PostEvent(new ParamEvent<FastString>("HideMenu"));
        }

        public void MenuAllPrizesBtn_Selected()
        {
            _menuAllPrizesBtn.StateMachine.PostEvent(new ParamEvent<FastString>("selected"));
        }

        public void MenuAllPrizesBtn_Up()
        {
            _menuAllPrizesBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        public void MenuTop3Btn_Selected()
        {
            _menuTop3Btn.StateMachine.PostEvent(new ParamEvent<FastString>("selected"));
        }

        public void MenuTop3Btn_Up()
        {
            _menuTop3Btn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        public void MenuSwitchGameBtn_Selected()
        {
            _menuSwitchGameBtn.StateMachine.PostEvent(new ParamEvent<FastString>("selected"));
        }

        public void MenuSwitchGameBtn_Up()
        {
            _menuSwitchGameBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        /// <summary>
        /// Posted by UpdateSwitchButton when no games are available.
        /// </summary>
        public void MenuSwitchGameBtn_Dis()
        {
            _menuSwitchGameBtn.StateMachine.PostEvent(new ParamEvent<FastString>("dis"));
        }

        public void RedPanel_ShowTop3()
        {
            _redPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTop3"));
        }

        public void RedPanel_ShowChooseGame()
        {
            _redPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowChooseGame"));
        }

        public void RedPanel_ShowAllPrizes()
        {
            _redPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowAllPrizes"));
        }

        /// <summary>
        /// Used for the Normal menu mode.
        /// </summary>
        public void RedPanel_ShowEmpty()
        {
            _redPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        }

        /// <summary>
        /// ShowState uses this for every mode except Normal, which uses Tube_ShowMaximized.
        /// </summary>
        public void Tube_ShowMinimized()
        {
            _tube.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMinimized"));
        }

        public void Tube_ShowMaximized()
        {
            _tube.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMaximized"));
        }
                /// <summary>
                /// Looks up widgets by id, each under a parent found earlier, so the order matters:
                /// containers must be assigned before their children. The id PrizeTxt is searched
                /// under two different roots to fill _prizeTxt and _redPanelPrizeTxt.
                /// </summary>
                protected override void InitializeComponents()
        {
            _tickSound = _sceneObject.FindById<SceneObject>(FastString.Make("TickSound"));
            _panelRoot = _sceneObject.FindById<SceneObject>(FastString.Make("PanelRoot"));
            _openBtn = _panelRoot.FindById<Button>(FastString.Make("OpenBtn"));
            _panelsContainer = _panelRoot.FindById<SceneObject>(FastString.Make("PanelsContainer"));
            _tube = _panelRoot.FindById<SceneObject>(FastString.Make("Tube"));
            _closeBtn = _panelRoot.FindById<Button>(FastString.Make("CloseBtn"));
            _blackShadow = _panelsContainer.FindById<SceneObject>(FastString.Make("BlackShadow"));
            _touchObjectPrizePool = _panelsContainer.FindById<SceneObject>(FastString.Make("TouchObjectPrizePool"));
            _timerTxt = _panelsContainer.FindById<TextSceneObject>(FastString.Make("TimerTxt"));
            _line3Txt = _panelsContainer.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _prizeTxt = _panelsContainer.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));
            _greenLine = _panelsContainer.FindById<ProgressBar>(FastString.Make("GreenLine"));
            _placeItem = _panelsContainer.FindById<SceneObject>(FastString.Make("PlaceItem"));
            _playersValueTxt = _panelsContainer.FindById<TextSceneObject>(FastString.Make("PlayersValueTxt"));
            _lTButton = _panelsContainer.FindById<Button>(FastString.Make("LTButton"));
            _playersTxt = _panelsContainer.FindById<TextSceneObject>(FastString.Make("PlayersTxt"));
            _connectBtn = _panelsContainer.FindById<Button>(FastString.Make("ConnectBtn"));
            _okBtn = _panelsContainer.FindById<Button>(FastString.Make("OkBtn"));
            _moreBtn = _panelsContainer.FindById<Button>(FastString.Make("MoreBtn"));
            _menu = _panelsContainer.FindById<SceneObject>(FastString.Make("Menu"));
            _multilineTxt = _panelsContainer.FindById<MultilineTextSceneObject>(FastString.Make("MultilineTxt"));
            _userIconContainer = _tube.FindById<SceneObject>(FastString.Make("UserIconContainer"));
            _brownLine = _tube.FindById<SceneObject>(FastString.Make("BrownLine"));
            _backBtn = _blackShadow.FindById<Button>(FastString.Make("BackBtn"));
            _menuAllPrizesBtn = _menu.FindById<Button>(FastString.Make("MenuAllPrizesBtn"));
            _menuTop3Btn = _menu.FindById<Button>(FastString.Make("MenuTop3Btn"));
            _menuSwitchGameBtn = _menu.FindById<Button>(FastString.Make("MenuSwitchGameBtn"));
            _menuTournamania = _menu.FindById<Button>(FastString.Make("MenuTournamania"));
            _redPanel = _menu.FindById<SceneObject>(FastString.Make("RedPanel"));
            _scrollBarContainer = _redPanel.FindById<SceneObject>(FastString.Make("ScrollBarContainer"));
            _placeItemTop3 = _redPanel.FindById<SceneObject>(FastString.Make("PlaceItemTop3"));
            _levelRange = _redPanel.FindById<TextSceneObject>(FastString.Make("LevelRange"));
            _placeTxt = _redPanel.FindById<TextSceneObject>(FastString.Make("PlaceTxt"));
            _redPanelPrizeTxt = _redPanel.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));
            _placeItemChooseGame = _redPanel.FindById<SceneObject>(FastString.Make("PlaceItemChooseGame"));
            _placeItemAllPrizes = _redPanel.FindById<SceneObject>(FastString.Make("PlaceItemAllPrizes"));
            base.InitializeComponents();
        }
        #endregion

        #region Left side panel

        /// <summary>
        /// Maps each WidthChanged subscriber to the wrapper that is actually attached to
        /// StateChanged, so removal can detach that same wrapper.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Action<float>, Action> _widthHandlers = new System.Collections.Generic.Dictionary<Action<float>, Action>();
        /// <summary>
        /// Starts as a no-op delegate, so the button handlers in HookLeftSideButtons can invoke it
        /// without a null check.
        /// </summary>
        private Action<BRITEVEX.LeftSideBar.LeftPanelType> _tabClicked = type => { };
        private Action _historyBtnClicked = () => { };
        /// <summary>
        /// Ensures the sidebar button handlers are attached only once.
        /// </summary>
        private bool _leftSideButtonsHooked;
        private bool _isShrunk;
        /// <summary>
        /// Open state saved when shrinking and restored when the shrink ends.
        /// </summary>
        private bool _wasOpenBeforeShrink;
        /// <summary>
        /// Set of button flags. It starts with Tournamania and is changed bitwise by ShowButton and
        /// HideButton.
        /// </summary>
        private BRITEVEX.LeftSideBar.LeftPanelType _shownButtons = BRITEVEX.LeftSideBar.LeftPanelType.Tournamania;

        /// <summary>
        /// Sidebar listeners share the panel's StateChanged event.
        /// </summary>
        public event Action PanelStateChanged
        {
            add { StateChanged += value; }
            remove { StateChanged -= value; }
        }

        public event Action OnHistoryBtnClicked
        {
            // Subscribing hooks the panel buttons on first use.
            add { HookLeftSideButtons(); _historyBtnClicked += value; }
            remove { _historyBtnClicked -= value; }
        }

        public event Action<float> WidthChanged
        {
            add
            {
                // The wrapper reads CoveredWidth when StateChanged fires, which is after
                // MaximizePanel or MinimizePanel has set it.
                Action handler = () => value(CoveredWidth);
                _widthHandlers[value] = handler;
                StateChanged += handler;
            }
            remove
            {
                Action handler;
                if (_widthHandlers.TryGetValue(value, out handler))
                {
                    StateChanged -= handler;
                    _widthHandlers.Remove(value);
                }
            }
        }

        public event Action<BRITEVEX.LeftSideBar.LeftPanelType> TabClicked
        {
            add { HookLeftSideButtons(); _tabClicked += value; }
            remove { _tabClicked -= value; }
        }

        public event Action Activated = () => { };

        public event Action Deactivated = () => { };

        public event Func<BRITEVEX.LeftSideBar.ShowMeModel, System.Threading.Tasks.Task> ShowMeRequested;

        public SceneObjectModel TransformModel
        {
            get { return Model; }
        }

        public TournamaniaOnTubeIcon MyIconHandler
        {
            get { return _myIconHandler; }
        }

        public Evtero.Scene.V3.AbstractNode Content
        {
            get { return Evtero.Scene.V3.SceneObjectNode.For(this); }
        }

        public float Offset
        {
            get { return CoveredWidth; }
        }

        public BRITEVEX.LeftSideBar.LeftPanelType PanelType
        {
            get { return BRITEVEX.LeftSideBar.LeftPanelType.Tournamania; }
        }

        public BRITEVEX.LeftSideBar.PanelShowingMode ShowingMode
        {
            get { return BRITEVEX.LeftSideBar.PanelShowingMode.DefaultMode; }
        }

        public bool IsMinimized
        {
            get { return !IsOpen; }
        }

        public BRITEVEX.LeftSideBar.LeftPanelType ShownButtons
        {
            get { return _shownButtons; }
        }

        /// <summary>
        /// Shrinking closes the panel and remembers whether it was open. For example, open, then
        /// Shrink true closes it, and Shrink false reopens it. A panel that was closed before the
        /// shrink stays closed.
        /// </summary>
        public bool Shrink
        {
            get { return _isShrunk; }
            set
            {
                if (value == _isShrunk)
                {
                    return;
                }

                _isShrunk = value;
                if (value)
                {
                    _wasOpenBeforeShrink = IsOpen;
                    IsOpen = false;
                }
                else if (_wasOpenBeforeShrink)
                {
                    IsOpen = true;
                }
            }
        }

        public void Activate()
        {
            Hidden = false;
            Activated();
        }

        /// <summary>
        /// Closes before hiding, so StateChanged listeners get width 0 while the panel is still
        /// visible, then raises Deactivated.
        /// </summary>
        public void Deactivate()
        {
            IsOpen = false;
            Hidden = true;
            Deactivated();
        }

        /// <summary>
        /// Unhides first, so the open transition runs on a visible panel.
        /// </summary>
        public void ShowPanel()
        {
            Hidden = false;
            IsOpen = true;
        }

        public void HidePanel()
        {
            IsOpen = false;
        }

        /// <summary>
        /// Adds the bits to _shownButtons, and unhides the open button only when the Tournamania
        /// bit is among them. For example, ShowButton(SnakeAndLadder) only records the flag.
        /// </summary>
        public void ShowButton(BRITEVEX.LeftSideBar.LeftPanelType panelType)
        {
            _shownButtons |= panelType;
            if ((panelType & BRITEVEX.LeftSideBar.LeftPanelType.Tournamania) != 0)
            {
                _openBtn.Hidden = false;
            }
        }

        /// <summary>
        /// Clears the bits from _shownButtons, and hides the open button only when the Tournamania
        /// bit is among them.
        /// </summary>
        public void HideButton(BRITEVEX.LeftSideBar.LeftPanelType panelType)
        {
            _shownButtons &= ~panelType;
            if ((panelType & BRITEVEX.LeftSideBar.LeftPanelType.Tournamania) != 0)
            {
                _openBtn.Hidden = true;
            }
        }

        public void ShowSnakeButton()
        {
            ShowButton(BRITEVEX.LeftSideBar.LeftPanelType.SnakeAndLadder);
        }

        /// <summary>
        /// Looks the indicator up on each call and does nothing when the scene has no object with
        /// that id.
        /// </summary>
        public void StopAceIndication()
        {
            var aceIndication = _sceneObject.FindById<SceneObject>(FastString.Make("AceIndication"));
            if (aceIndication != null)
            {
                aceIndication.Hidden = true;
            }
        }

        public void PanelsContainer_ShowEndPanel()
        {
            _panelsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEndPanel"));
        }

        /// <summary>
        /// Runs once. It adds a second handler on the open button that reports this panel's type,
        /// alongside MaximizePanel from the constructor. The history button is optional and is
        /// wired only if it is found.
        /// </summary>
        private void HookLeftSideButtons()
        {
            if (_leftSideButtonsHooked)
            {
                return;
            }

            _leftSideButtonsHooked = true;
            _openBtn.Clicked += () => _tabClicked(PanelType);
            var historyBtn = _panelsContainer.FindById<Button>(FastString.Make("HistoryBtn"));
            if (historyBtn != null)
            {
                historyBtn.Clicked += () => _historyBtnClicked();
            }
        }

        #endregion

        /// <summary>
        /// Runs the popup menu over the panel, using the panel's widgets through P. It is
        /// registered on the navigation stack only while the menu is open, so a Cancel from the
        /// stack steps back one level. MenuMode selects which button is highlighted and which
        /// red-panel view is shown.
        /// </summary>
        public class MenuHandler : ICancallable, IDisposable
        {
            TournamaniaGamePanel P;
            readonly UIFactory _uiFactory;
            readonly NavigationStack _navigationStack;
            private bool _isMenuOpen;

            private ContestInfoModel _ci;

            /// <summary>
            /// Current sub-view of the menu, which UpdateMenuButtons renders.
            /// </summary>
            private ContestMenuMode MenuMode;

            #region Widgets

            private TournamaniaTopUser[] _top3UserIcons;
            private TableView _prizesScroll;
            private TableView _switchGamesScroll;
            /// <summary>
            /// False until Update receives at least one game, and it gates the switch button.
            /// </summary>
            private bool _isGameSwitchPossible;

            #endregion

            /// <summary>
            /// Both the more button and the back button toggle the menu. The three content views
            /// are built once here and refilled by Update.
            /// </summary>
            public MenuHandler(TournamaniaGamePanel tournamaniaGamePanel, UIFactory uiFactory, NavigationStack navigationStack)
            {
                _uiFactory = uiFactory;
                _navigationStack = navigationStack;
                P = tournamaniaGamePanel;
                P._moreBtn.Clicked += MoreBtnOnClicked;
                P._backBtn.Clicked += MoreBtnOnClicked;

                P._menuAllPrizesBtn.Clicked += OnAllPrizesMenuOpen;
                P._menuSwitchGameBtn.Clicked += OnSwitchGameMenuOpen;
                P._menuTop3Btn.Clicked += OnTop3MenuOpen;
                P._menuTournamania.Clicked += () => OpenTournamania();

                CreateTop3();
                CreateAllPrizes();
                CreateSwitchGames();
            }

            void CreateSwitchGames()
            {
                _switchGamesScroll = MvcUtils.CreateStaticGrid<SwitchGameIcon, GameIconViewModel>(_uiFactory, P._placeItemChooseGame, 1);
                _switchGamesScroll.DefaultColumnResizeMode = ResizeMode.Fill;
                _switchGamesScroll.SetColumnResizeMode(0, ResizeMode.Fill);
            }

            void CreateAllPrizes()
            {
                _prizesScroll = MvcUtils.CreateEmptyScroll<TournamaniaAllPrizeItem, ContestDistributionModel>(_uiFactory, P._placeItemAllPrizes, P._scrollBarContainer, 1);
                // Tints the first child of the scroll bar container's first child to translucent
                // black, which requires that nesting to exist.
                P._scrollBarContainer.GetFirstChild<SceneObject>().GetFirstChild<SceneObject>().Model.Color = new Color(0, 0, 0, 96);
            }

            void CreateTop3()
            {
                // Despite its name, this is the horizontal row that holds the three top-user
                // widgets.
                var playerIcon = new LinearLayout(P.Game, LinearLayout.Direction.Horizontal);
                _top3UserIcons = new TournamaniaTopUser[3];
                for (int i = 0; i < 3; i++)
                {
                    var ti = _uiFactory.CreateAndInitialize<TournamaniaTopUser>();
                    _top3UserIcons[i] = ti;
                    playerIcon.Add(ti);
                }
                P._placeItemTop3.AddChild(playerIcon);
            }

            /// <summary>
            /// Resets the prizes and top-three buttons to up and lets UpdateSwitchButton set the
            /// switch button. It then selects the button and red-panel view that MenuMode names;
            /// Normal shows the empty red panel.
            /// </summary>
            private void UpdateMenuButtons()
            {
                P.MenuAllPrizesBtn_Up();
                P.MenuTop3Btn_Up();
                UpdateSwitchButton();

                switch (MenuMode)
                {
                    case ContestMenuMode.Normal:
                        P.RedPanel_ShowEmpty();
                        break;
                    case ContestMenuMode.AllPrizesOpen:
                        P.MenuAllPrizesBtn_Selected();
                        P.RedPanel_ShowAllPrizes();
                        break;
                    case ContestMenuMode.Top3Open:
                        P.MenuTop3Btn_Selected();
                        P.RedPanel_ShowTop3();
                        break;
                    case ContestMenuMode.SwitchGamesOpen:
                        P.MenuSwitchGameBtn_Selected();
                        P.RedPanel_ShowChooseGame();
                        break;
                    default:
                        break;
                }
            }

            void OnTop3MenuOpen()
            {
                MenuMode = ContestMenuMode.Top3Open;
                UpdateMenuButtons();
            }

            void OnSwitchGameMenuOpen()
            {
                MenuMode = ContestMenuMode.SwitchGamesOpen;
                UpdateMenuButtons();
            }

            void OnAllPrizesMenuOpen()
            {
                MenuMode = ContestMenuMode.AllPrizesOpen;
                UpdateMenuButtons();
            }

            /// <summary>
            /// From a closed menu, this opens the menu and then switches straight to the all-prizes
            /// view.
            /// </summary>
            public void OnPrizePoolClick(SceneObject o, Touch t)
            {
                MoreBtnOnClicked();
                OnAllPrizesMenuOpen();
            }

            void MoreBtnOnClicked()
            {
                if (!_isMenuOpen)
                {
                    OpenMenu();
                }
                else
                {
                    CloseMenu();
                }
            }

            /// <summary>
            /// Does nothing when the menu is already closed. Otherwise it unregisters from the
            /// navigation stack, hides the menu and shadow, re-enables panel touches, notifies
            /// listeners with false and resets the more button.
            /// </summary>
            public void CloseMenu()
            {
                if (_isMenuOpen)
                {
                    _navigationStack.Unregister(this);
                    _isMenuOpen = false;
                    P.Menu_HideMenu();
                    P.BlackShadow_HideShadow();
                    P.BlockPanelTouchEvents(true);
                    StateChanged(_isMenuOpen);
                    P.MoreBtn_Up();
                }
            }

            /// <summary>
            /// Registers for cancel, resets to Normal mode while showing the menu and shadow,
            /// disables touches on the panel beneath, then notifies listeners with true.
            /// </summary>
            void OpenMenu()
            {
                if (!_isMenuOpen)
                {
                    _navigationStack.Register(this);
                    _isMenuOpen = true;
                    CloseRedPanelMenu();
                    P.BlockPanelTouchEvents(false);
                    StateChanged(_isMenuOpen);
                    P.MoreBtn_Up2();
                }
            }

            /// <summary>
            /// Returns to the plain menu: mode Normal, view buttons reset, the red panel empty, and
            /// the menu and shadow shown. Cancel uses it to step back from a sub-view without
            /// closing the menu.
            /// </summary>
            private void CloseRedPanelMenu()
            {
                MenuMode = ContestMenuMode.Normal;
                UpdateMenuButtons();
                P.Menu_ShowMenu();
                P.BlackShadow_ShowShadow();
            }

            public void Update(ContestInfoModel ci)
            {
                // Stored first because SetLevel, reached through UpdateAllPrizes, reads _ci.
                _ci = ci;
                UpdateTop3(ci.Top3);
                UpdateAllPrizes(ci.PrizeDistribution);
                UpdateSwitchGames(ci.Games);
            }

            /// <summary>
            /// Switching is possible when at least one game is given. The button state is refreshed
            /// before the grid model is rebuilt from CustomLayout.
            /// </summary>
            void UpdateSwitchGames(GameIconViewModel[] games)
            {
                _isGameSwitchPossible = games.Length > 0;
                UpdateSwitchButton();
                _switchGamesScroll.DataModel = new WrappedListModel<GameIconViewModel>(CustomLayout(games), 2);
            }

            /// <summary>
            /// Spreads up to eight games over eight slots: the first four go to slots 0, 2, 4 and
            /// 6, and the next four go to 1, 3, 5 and 7. Extra games are dropped and unused slots
            /// stay null. For example, five games A to E give A, E, B, null, C, null, D, null.
            /// </summary>
            public GameIconViewModel[] CustomLayout(GameIconViewModel[] games)
            {
                var icons = new GameIconViewModel[8];

                for (int i = 0; i < Math.Min(games.Length, 8); i++)
                {
                    if (i < 4)
                    {
                        icons[i * 2] = games[i];
                    }
                    else
                    {
                        icons[((i - 4) * 2) + 1] = games[i];
                    }
                }

                return icons;
            }

            /// <summary>
            /// With no games, the switch button is shown disabled and ignores touches. Otherwise it
            /// is selected when its view is open, up when it is not, and touchable again.
            /// </summary>
            void UpdateSwitchButton()
            {
                if (!_isGameSwitchPossible)
                {
                    P.MenuSwitchGameBtn_Dis();
                    P._menuSwitchGameBtn.IsTouchable = false;
                    return;
                }

                if (MenuMode == ContestMenuMode.SwitchGamesOpen)
                {
                    P.MenuSwitchGameBtn_Selected();
                }
                else
                {
                    P.MenuSwitchGameBtn_Up();
                }
                P._menuSwitchGameBtn.IsTouchable = true;
            }

            private void UpdateAllPrizes(System.Collections.Generic.List<ContestDistributionModel> prizeDistribution)
            {
                SetLevel();
                _prizesScroll.DataModel = new SimpleListModel<ContestDistributionModel>(prizeDistribution);
            }

            private void SetLevel()
            {
                // For example, LevelFrom 10 and LevelTo 20 produce Level: 10 - 20.
                P._levelRange.Text = string.Format("Level: {0} - {1}", _ci.LevelFrom, _ci.LevelTo);
            }

            /// <summary>
            /// Shows one widget per entry and hides the rest. top3 must have at most three entries,
            /// because it indexes the three-element array directly.
            /// </summary>
            private void UpdateTop3(ContestUserInfoModel[] top3)
            {
                for (int i = 0; i < top3.Length; i++)
                {
                    _top3UserIcons[i].SetData(top3[i]);
                    _top3UserIcons[i].Hidden = false;
                }

                for (int i = top3.Length; i < 3; i++)
                {
                    _top3UserIcons[i].Hidden = true;
                }
            }

            /// <summary>
            /// With a sub-view open, the first Cancel returns to the plain menu and keeps the
            /// registration, and a second Cancel closes the menu. With the menu closed, CloseMenu
            /// does nothing.
            /// </summary>
            public void Cancel()
            {
                if (_isMenuOpen && MenuMode != ContestMenuMode.Normal)
                {
                    CloseRedPanelMenu();
                }
                else
                {
                    CloseMenu();
                }
            }

            /// <summary>
            /// Closing the menu here also removes the handler from the navigation stack if it was
            /// registered.
            /// </summary>
            public void Dispose()
            {
                CloseMenu();
            }
            public event Action OpenTournamania = () => { };

            /// <summary>
            /// Raised with the new open state on each real open or close. The panel subscribes to
            /// it to collapse its player icons.
            /// </summary>
            public event Action<bool> StateChanged = param0 => { };
        }
    }
}
