namespace BRITEVEX.Machines.Tournamania.View
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Evtero;
    using Evtero.Events;
    using Evtero.Scene;
    using Evtero.Scene.V3;

    using Evtero.SceneV2.Widgets;

    using BRITEVEX.LeftSideBar;

    /// <summary>
    /// The in-game Tournamania panel as the newer TournamaniaGameController drives it: a left side panel (ILeftSidePanel,
    /// its content the V3 node that hosts this scene object) that is activated while the game has a contest, shrinks
    /// (closes, then opens again as it was) while the jackpot panel shows, and tells its width with its open state.
    /// </summary>
    public partial class TournamaniaGamePanel : ILeftSidePanel
    {
        private readonly Dictionary<Action<float>, Action> _widthHandlers = new Dictionary<Action<float>, Action>();
        private Action<LeftPanelType> _tabClicked = type => { };
        private Action _historyBtnClicked = () => { };
        private bool _leftSideButtonsHooked;
        private bool _isShrunk;
        private bool _wasOpenBeforeShrink;
        private LeftPanelType _shownButtons = LeftPanelType.Tournamania;

        /// <summary>Raised when the panel opens or closes (its covered width changes with it).</summary>
        public event Action PanelStateChanged
        {
            add { StateChanged += value; }
            remove { StateChanged -= value; }
        }

        /// <summary>The history button of the end-of-contest panel (HistoryBtn, where the scene has one).</summary>
        public event Action OnHistoryBtnClicked
        {
            add { HookLeftSideButtons(); _historyBtnClicked += value; }
            remove { _historyBtnClicked -= value; }
        }

        public event Action<float> WidthChanged
        {
            add
            {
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

        /// <summary>Raised with the panel's type when its tab (the open button) is clicked.</summary>
        public event Action<LeftPanelType> TabClicked
        {
            add { HookLeftSideButtons(); _tabClicked += value; }
            remove { _tabClicked -= value; }
        }

        public event Action Activated = () => { };

        public event Action Deactivated = () => { };

        public event Func<ShowMeModel, Task> ShowMeRequested;

        /// <summary>The panel's root model (where the controller places it on the screen).</summary>
        public SceneObjectModel TransformModel
        {
            get { return Model; }
        }

        /// <summary>The player's own icon on the tube.</summary>
        public TournamaniaOnTubeIcon MyIconHandler
        {
            get { return _myIconHandler; }
        }

        public AbstractNode Content
        {
            get { return SceneObjectNode.For(this); }
        }

        public float Offset
        {
            get { return CoveredWidth; }
        }

        public LeftPanelType PanelType
        {
            get { return LeftPanelType.Tournamania; }
        }

        public PanelShowingMode ShowingMode
        {
            get { return PanelShowingMode.DefaultMode; }
        }

        public bool IsMinimized
        {
            get { return !IsOpen; }
        }

        /// <summary>The side buttons shown beside the panel (its own tab, the snake and ladder one...).</summary>
        public LeftPanelType ShownButtons
        {
            get { return _shownButtons; }
        }

        /// <summary>
        /// While the jackpot panel shows, the panel closes; when it goes, the panel opens again if it was open.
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

        /// <summary>The game has a contest: the panel shows.</summary>
        public void Activate()
        {
            Hidden = false;
            Activated();
        }

        /// <summary>The game has no contest: the panel closes and hides.</summary>
        public void Deactivate()
        {
            IsOpen = false;
            Hidden = true;
            Deactivated();
        }

        public void ShowPanel()
        {
            Hidden = false;
            IsOpen = true;
        }

        public void HidePanel()
        {
            IsOpen = false;
        }

        public void ShowButton(LeftPanelType panelType)
        {
            _shownButtons |= panelType;
            if ((panelType & LeftPanelType.Tournamania) != 0)
            {
                _openBtn.Hidden = false;
            }
        }

        public void HideButton(LeftPanelType panelType)
        {
            _shownButtons &= ~panelType;
            if ((panelType & LeftPanelType.Tournamania) != 0)
            {
                _openBtn.Hidden = true;
            }
        }

        public void ShowSnakeButton()
        {
            ShowButton(LeftPanelType.SnakeAndLadder);
        }

        /// <summary>The contest is over: the ace indication (AceIndication, where the scene has one) goes.</summary>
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
    }
}
