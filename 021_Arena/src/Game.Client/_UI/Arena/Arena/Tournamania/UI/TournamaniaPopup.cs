/*
 * Runs a popup with three tabs, tournaments, history and information, each chosen by a checkbox
 * button and shown by posting a named event to the Content object's state machine. Each tab builds
 * its table lazily on first open. The tournament and history tables take a model that may arrive
 * before or after the table exists and is kept in a field until then. The information tab builds a
 * horizontally paged table with a row of page indicators, and ShowPolicyPage decides, on the first
 * open only, whether an extra page and a sixth indicator action pair are included. Tab opens are
 * reported to analytics with one path per tab.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Arena.Arena.Tournamania.UI.Info;
using BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Arena.Arena.Tournamania.UI
{
    [SceneResource("Tournamania/scene@.object", ScreenConstructor.FromDefaultFactory)]
    public class TournamaniaPopup : UIControl
    {
        private readonly UIFactory _uiFactory;
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Set once the info table is built. It guards InitInfo, so the table, scroll bar and touch
        /// handlers are created and subscribed only once.
        /// </summary>
        private bool _infoInited;
        private TableView _tournamentsList;
        private TableView _historyList;
        /// <summary>
        /// Models are stored here even before the tables exist, so InitTournaments and InitHistory
        /// can apply them later.
        /// </summary>
        private AbstractModel _tournamentModel;
        private AbstractModel _historyWinningsModel;
        /// <summary>
        /// Scroll position at the previous ChangePosition event, used to measure how far the
        /// content moved between two events.
        /// </summary>
        private Vector2D _oldPos;
        private TableView _scroll;
        private InfoPagingScrollBar _scrollBar;
        /// <summary>
        /// This must be set before the info tab is first opened, because InitInfo reads it only
        /// once, while OpenAvatarsInfoPage reads it on every call.
        /// </summary>
        public bool ShowPolicyPage = false;

        /// <summary>
        /// SetSelectedButton maps these values to buttons, and Information and
        /// InformationAvatarsPage both select the info button.
        /// </summary>
        public enum Tab
        {
            Tournaments,
            History,
            Information,
            InformationAvatarsPage
        }

        public TournamaniaPopup(SceneObject sceneObject, UIFactory uiFactory, RenvatraAnalytics analytics)
            : base(sceneObject)
        {
            _uiFactory = uiFactory;
            _analytics = analytics;

            // The button and label fields are used here, so InitializeComponents must have filled
            // them before this body runs.
            _tournamentsBtnBtnName.Text = Shared.Resources.AppResources.Popups_btnName_Tournaments;
            _historyBtnBtnName.Text = Shared.Resources.AppResources.Popups_btnName_History;

            _tournamentsBtn.Clicked += OpenTournamentsTab;
            _historyBtn.Clicked += OpenHistoryTab;
            _infoBtn.Clicked += OpenInfoTab;

            // Opening the tournaments tab here starts the popup on that tab and creates its table.
            // No model is set yet, so SetTournamentsModel receives null and posts IsEmpty.
            OpenTournamentsTab();
        }

        //Вкладки                            
        public void OpenInfoTab()
        {
            // The button and content states are switched first. InitInfo then builds the paged
            // table on the first open and does nothing on later opens.
            SetSelectedButton(Tab.Information);
            _analytics.TrackUI("/tournamania-arena/info/");
            Content_ShowInfo();
            InitInfo();
        }

        private void InitInfo()
        {
            if (!_infoInited)
            {
                // The navigation panel layout matches the page count: six circles with the policy
                // page, five without.
                if (ShowPolicyPage)
                {
                    InfoNavigationPanel_ShowSixCircles();
                }
                else
                {
                    InfoNavigationPanel_ShowFiveCircles();
                }

                _scroll = _infoItemsContainer.Game.CreateTable(new InfoPageBinding(_uiFactory),
                _infoItemsContainer.Model.Size, 1);
                // Pages are added in the order 1, 2, 3, 4, optional 5, then 6. Without the policy
                // page there are five pages and InfoPage6 is at index 4; with it there are six and
                // InfoPage6 is at index 5.
                List<InfoPage> infoPages = new List<InfoPage>();
                infoPages.Add(new InfoPage1());
                infoPages.Add(new InfoPage2());
                infoPages.Add(new InfoPage3());
                infoPages.Add(new InfoPage4());
                if (ShowPolicyPage)
                {
                    infoPages.Add(new InfoPage5());
                }

                infoPages.Add(new InfoPage6());
                // The row count passed is the list length, so the model covers exactly the pages
                // just added.
                _scroll.DataModel = new WrapSimpleListModel<InfoPage>(infoPages, infoPages.Count);

                // Each tuple pairs the show and hide actions of one indicator, in page order. The
                // list holds five pairs, or six with the policy page, matching the page count.
                var actions = new List<System.Tuple<System.Action, System.Action>>();

                actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator1_ShowElement, InfoIndicator1_HideElement));
                actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator2_ShowElement, InfoIndicator2_HideElement));
                actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator3_ShowElement, InfoIndicator3_HideElement));
                actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator4_ShowElement, InfoIndicator4_HideElement));
                actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator5_ShowElement, InfoIndicator5_HideElement));
                if (ShowPolicyPage)
                {
                    actions.Add(new System.Tuple<System.Action, System.Action>(InfoIndicator6_ShowElement, InfoIndicator6_HideElement));
                }

                // The paging scroll bar gets the indicator actions and becomes the table's
                // horizontal bar. InfoIndicatorOnTouch, ScrollBehaviourOnScrollFinished and
                // OpenAvatarsInfoPage all ask it for page offsets.
                _scrollBar = new InfoPagingScrollBar(actions);
                _scroll.HorizontalBar = _scrollBar;

                _infoItemsContainer.AddChild(_scroll);

                // Each position change of the scroll goes to ScrollBehaviourOnScrollFinished,
                // which may snap the content back onto the current page.
                _scroll.ScrollBehaviour.ChangePosition += pos => ScrollBehaviourOnScrollFinished(pos);

                _infoInited = true;

                // All six indicators are made touchable and share one touch handler whatever the
                // page count; the handler tells them apart by reference.
                _infoIndicator1.IsTouchable = true;
                _infoIndicator2.IsTouchable = true;
                _infoIndicator3.IsTouchable = true;
                _infoIndicator4.IsTouchable = true;
                _infoIndicator5.IsTouchable = true;
                _infoIndicator6.IsTouchable = true;

                _infoIndicator1.Touch += InfoIndicatorOnTouch;
                _infoIndicator2.Touch += InfoIndicatorOnTouch;
                _infoIndicator3.Touch += InfoIndicatorOnTouch;
                _infoIndicator4.Touch += InfoIndicatorOnTouch;
                _infoIndicator5.Touch += InfoIndicatorOnTouch;
                _infoIndicator6.Touch += InfoIndicatorOnTouch;
            }
        }

        private void InfoIndicatorOnTouch(SceneObject sceneObject, Evtero.Input.Touch touch)
        {
            // The indicator's scene id is appended to the info analytics path, so each indicator
            // gets its own entry.
            _analytics.TrackUI("/tournamania-arena/info/" + sceneObject.Id);
            // Indicator n scrolls, with animation, to page index n - 1; for example InfoIndicator3
            // goes to GetPageOffset(2). An object that matches none of the six is tracked but not
            // scrolled.
            if (sceneObject == _infoIndicator1)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(0), true);
            }
            else if (sceneObject == _infoIndicator2)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(1), true);
            }
            else if (sceneObject == _infoIndicator3)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(2), true);
            }
            else if (sceneObject == _infoIndicator4)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(3), true);
            }
            else if (sceneObject == _infoIndicator5)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(4), true);
            }
            else if (sceneObject == _infoIndicator6)
            {
                _scroll.ScrollTo(_scrollBar.GetPageOffset(5), true);
            }
        }

        private void ScrollBehaviourOnScrollFinished(Vector2D pos)
        {
            // dif is the movement since the previous event. _oldPos is updated at once, so the
            // next event compares against this one.
            Vector2D dif = _oldPos - pos;
            _oldPos = pos;

            // Only slow horizontal movement counts as the scroll settling. For example, X moving
            // from -300.3 to -300.0 gives |dif.X| = 0.3, which lies inside (0.01, 0.5), so the
            // snap check runs; a move of 2 units or of 0.005 is ignored.
            if (System.Math.Abs(dif.X) < 0.5 && System.Math.Abs(dif.X) > 0.01)
            {
                Vector2D pagePos = _scrollBar.GetPageOffset(_scrollBar.CurrentPage);

                // The content is scrolled back to the current page only when it is more than 5
                // units from that page's offset. For example, offset X -306 against a page X of
                // -300 gives 6 and triggers an animated scroll, while -305 gives exactly 5 and
                // does not.
                if (System.Math.Abs(_scroll.ContentOffset.X - pagePos.X) > 5)
                {
                    _scroll.ScrollTo(pagePos, true);
                }
            }
        }

        public void OpenHistoryTab()
        {
            // Here the content is switched before InitHistory runs. The first call builds the list
            // and applies any stored history model.
            SetSelectedButton(Tab.History);
            _analytics.TrackUI("/tournamania-arena/history/");
            Content_ShowHistory();
            InitHistory();
        }

        public void SetTournamentsModel(AbstractModel tournaments)
        {
            // The model is stored even when the table does not exist yet; InitTournaments later
            // calls this method with the stored value to attach it.
            _tournamentModel = tournaments;

            if (_tournamentsList != null)
            {
                _tournamentsList.DataModel = _tournamentModel;
            }

            // A null model, or one with zero rows, posts IsEmpty to the tournaments content. One
            // or more rows posts IsNotEmpty.
            if (_tournamentModel != null && _tournamentModel.RowsCount > 0)
            {
                TournamentsContent_IsNotEmpty();
            }
            else
            {
                TournamentsContent_IsEmpty();
            }
        }

        public void UpdateScroll()
        {
            // This acts only once the tournaments table exists and does nothing before that.
            if (_tournamentsList != null)
            {
                _tournamentsList.ScrollBehaviour.Up(new Vector2D(), 0, 0, _tournamentsList.Model.Size.Height);
            }
        }

        public void SetWinningsHistoryModel(AbstractModel model)
        {
            // This follows the same pattern as SetTournamentsModel. The model is kept for
            // InitHistory when the history table is not built yet, and a null or empty model posts
            // IsEmpty to the history content.
            _historyWinningsModel = model;

            if (_historyList != null)
            {
                _historyList.DataModel = _historyWinningsModel;
            }

            if (_historyWinningsModel != null && _historyWinningsModel.RowsCount > 0)
            {
                HistoryContent_IsNotEmpty();
            }
            else
            {
                HistoryContent_IsEmpty();
            }
        }

        //Инициализация списков
        private void InitTournaments()
        {
            // The tournaments table is a group table built with TournamentBinding, so headers and
            // tournament rows get their own views. It is created once, sized to its container, and
            // then given the stored model.
            if (_tournamentsList == null)
            {
                _tournamentsList = _tournamentsContainer.Game.CreateGroupTable(
                    new TournamentBinding(_uiFactory),
                    _tournamentsContainer.Model.Size, 1);
                _tournamentsContainer.AddChild(_tournamentsList);
                SetTournamentsModel(_tournamentModel);
            }
        }

        private void InitHistory()
        {
            if (_historyList == null)
            {
                // The history table is placed inside PlaceItem under the history content and sized
                // to it. It is created only on the first call and then given any model already
                // stored.
                _historyList = _placeItem.Game.CreateTable(
                    new History.HistoryBinding(_uiFactory), _placeItem.Model.Size,
                    1);
                _placeItem.AddChild(_historyList);
                SetWinningsHistoryModel(_historyWinningsModel);
            }
        }

        public void OpenTournamentsTab()
        {
            // The table is built before the content state changes, so on the first open the list
            // already exists when the tournaments content is shown.
            SetSelectedButton(Tab.Tournaments);
            _analytics.TrackUI("/tournamania-arena/tournaments/");
            InitTournaments();
            Content_ShowTournaments();
        }

        private void SetSelectedButton(Tab tab)
        {
            // All three buttons are cleared first, so exactly one stays down after the switch. A
            // value outside the enum leaves all three up.
            _tournamentsBtn.Down = false;
            _infoBtn.Down = false;
            _historyBtn.Down = false;

            switch (tab)
            {
                case Tab.Tournaments:
                    _tournamentsBtn.Down = true;
                    break;
                case Tab.Information:
                case Tab.InformationAvatarsPage:
                    _infoBtn.Down = true;
                    break;
                case Tab.History:
                    _historyBtn.Down = true;
                    break;
                default:
                    break;
            }
        }

        public void OpenAvatarsInfoPage()
        {
            // OpenInfoTab runs first so that _scroll and _scrollBar exist. The jump then goes
            // without animation to the last page: index 5 with the policy page and 4 without,
            // which in both cases holds InfoPage6.
            OpenInfoTab();
            _scroll.ScrollTo(_scrollBar.GetPageOffset(ShowPolicyPage ? 5 : 4), false);
        }

        public void Content_ShowHistory()
        {
            // Each of the state methods below posts one named event to the state machine of one
            // scene object and does nothing else.
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowHistory"));
        }

        public void Content_ShowInfo()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowInfo"));
        }

        public void Content_ShowTournaments()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTournaments"));
        }

        public void InfoNavigationPanel_ShowFiveCircles()
        {
            _infoNavigationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFiveCircles"));
        }

        public void InfoNavigationPanel_ShowSixCircles()
        {
            _infoNavigationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSixCircles"));
        }

        public void InfoIndicator6_ShowElement()
        {
            _infoIndicator6.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator6_HideElement()
        {
            _infoIndicator6.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void InfoIndicator5_ShowElement()
        {
            _infoIndicator5.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator5_HideElement()
        {
            _infoIndicator5.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void InfoIndicator4_ShowElement()
        {
            _infoIndicator4.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator4_HideElement()
        {
            _infoIndicator4.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void InfoIndicator3_ShowElement()
        {
            _infoIndicator3.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator3_HideElement()
        {
            _infoIndicator3.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void InfoIndicator2_ShowElement()
        {
            _infoIndicator2.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator2_HideElement()
        {
            _infoIndicator2.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void InfoIndicator1_ShowElement()
        {
            _infoIndicator1.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void InfoIndicator1_HideElement()
        {
            _infoIndicator1.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        public void HistoryContent_IsNotEmpty()
        {
            _historyContent.StateMachine.PostEvent(new ParamEvent<FastString>("IsNotEmpty"));
        }

        public void HistoryContent_IsEmpty()
        {
            _historyContent.StateMachine.PostEvent(new ParamEvent<FastString>("IsEmpty"));
        }

        public void TournamentsContent_IsNotEmpty()
        {
            _tournamentsContent.StateMachine.PostEvent(new ParamEvent<FastString>("IsNotEmpty"));
        }

        public void TournamentsContent_IsEmpty()
        {
            _tournamentsContent.StateMachine.PostEvent(new ParamEvent<FastString>("IsEmpty"));
        }

        protected override void InitializeComponents()
        {
            // Children are found in dependency order: Content before the panels inside it, each
            // panel before its own children, and each button before its BtnName label.
            _tournamentsBtn = _sceneObject.FindById<CheckBox>(FastString.Make("TournamentsBtn"));
            _historyBtn = _sceneObject.FindById<CheckBox>(FastString.Make("HistoryBtn"));
            _infoBtn = _sceneObject.FindById<CheckBox>(FastString.Make("InfoBtn"));
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _infoNavigationPanel = _content.FindById<SceneObject>(FastString.Make("InfoNavigationPanel"));
            _infoItemsContainer = _content.FindById<SceneObject>(FastString.Make("InfoItemsContainer"));
            _historyContent = _content.FindById<SceneObject>(FastString.Make("HistoryContent"));
            _tournamentsContent = _content.FindById<SceneObject>(FastString.Make("TournamentsContent"));
            // Both buttons hold a child with the same id BtnName, so each lookup is scoped to its
            // own button.
            _tournamentsBtnBtnName = _tournamentsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _historyBtnBtnName = _historyBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _infoIndicator6 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator6"));
            _infoIndicator5 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator5"));
            _infoIndicator4 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator4"));
            _infoIndicator3 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator3"));
            _infoIndicator2 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator2"));
            _infoIndicator1 = _infoNavigationPanel.FindById<SceneObject>(FastString.Make("InfoIndicator1"));
            _dateTxt = _historyContent.FindById<TextSceneObject>(FastString.Make("DateTxt"));
            _placeTxt = _historyContent.FindById<TextSceneObject>(FastString.Make("PlaceTxt"));
            _prizeTxt = _historyContent.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));
            _placeItem = _historyContent.FindById<SceneObject>(FastString.Make("PlaceItem"));
            _t4 = _tournamentsContent.FindById<TextSceneObject>(FastString.Make("t4"));
            _tournamentsContainer = _tournamentsContent.FindById<SceneObject>(FastString.Make("TournamentsContainer"));
            _t3 = _tournamentsContent.FindById<TextSceneObject>(FastString.Make("t3"));
            // The ids t1 and t2 exist under both the history and tournaments content, so each is
            // kept in a separate field named after its parent.
            _historyContentt2 = _historyContent.FindById<TextSceneObject>(FastString.Make("t2"));
            _tournamentsContentt2 = _tournamentsContent.FindById<TextSceneObject>(FastString.Make("t2"));
            _historyContentt1 = _historyContent.FindById<TextSceneObject>(FastString.Make("t1"));
            _tournamentsContentt1 = _tournamentsContent.FindById<TextSceneObject>(FastString.Make("t1"));
            base.InitializeComponents();
        }

        protected CheckBox _tournamentsBtn;

        protected CheckBox _historyBtn;

        protected CheckBox _infoBtn;

        protected SceneObject _content;

        protected SceneObject _infoNavigationPanel;

        protected SceneObject _infoItemsContainer;

        protected SceneObject _historyContent;

        protected SceneObject _tournamentsContent;

        protected TextSceneObject _tournamentsBtnBtnName;

        protected TextSceneObject _historyBtnBtnName;

        protected SceneObject _infoIndicator6;

        protected SceneObject _infoIndicator5;

        protected SceneObject _infoIndicator4;

        protected SceneObject _infoIndicator3;

        protected SceneObject _infoIndicator2;

        protected SceneObject _infoIndicator1;

        protected TextSceneObject _dateTxt;

        protected TextSceneObject _placeTxt;

        protected TextSceneObject _prizeTxt;

        protected SceneObject _placeItem;

        protected TextSceneObject _t4;

        protected SceneObject _tournamentsContainer;

        protected TextSceneObject _t3;

        protected TextSceneObject _historyContentt2;

        protected TextSceneObject _tournamentsContentt2;

        protected TextSceneObject _historyContentt1;

        protected TextSceneObject _tournamentsContentt1;
    }
}
