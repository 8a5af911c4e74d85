/*
 * One scoreboard item that records which FriendScoreboardMode it displays and drives the scene
 * state machines that present it. Each As* method sends one show event to the items node, sets the
 * matching mode and returns this. ScaleDown and ScaleUp post to the root node's state machine and
 * return a task the caller can await. The Items_* helpers send events straight to the items node.
 */
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Core.Controllers.Infra;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.FriendScoreboard.API.Model;

namespace BRITEVEX.Arena.FriendScoreboard
{
    [SceneResource(@"Scoreboard/items.object")]
    public class FriendScoreboardPanelItem : UIControlV3
    {

        public ControlNode _items;
        /// <summary>
        /// Holds the default enum value until an As* method runs.
        /// </summary>
        private FriendScoreboardMode _mode;

        public FriendScoreboardPanelItem(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
        }

        public FriendScoreboardMode ItemMode {
			get { return _mode; }
		}

        /// <summary>
        /// Posts to the root scene object, not to _items as Items_ShowScaleDown does, and returns
        /// the awaitable task.
        /// </summary>
        public Task ScaleDown()
        {
            return _sceneObject.PostStateMachineEventAsync("showScaleDown");
        }

        public Task ScaleUp()
        {
            return _sceneObject.PostStateMachineEventAsync("showScaleUp");
        }

        /// <summary>
        /// The leaders view is paired with the ARENA_SCOREBOARD_BET_PRICE mode; the other As*
        /// methods pair each view with the mode of the same meaning.
        /// </summary>
        public FriendScoreboardPanelItem AsLeaders()
        {
            Items_ShowLeaders();
			_mode = FriendScoreboardMode.ARENA_SCOREBOARD_BET_PRICE;
            return this;
        }

        public FriendScoreboardPanelItem AsBalance()
        {
            Items_ShowBalance();
			_mode = FriendScoreboardMode.ARENA_SCOREBOARD_BALANCE;
            return this;
        }

        public FriendScoreboardPanelItem AsTopWin()
        {
            Items_ShowTopWin();
			_mode = FriendScoreboardMode.ARENA_SCOREBOARD_WIN;
            return this;
        }

        public FriendScoreboardPanelItem AsLevel()
        {
            Items_ShowLevel();
			_mode = FriendScoreboardMode.ARENA_SCOREBOARD_USER_LEVEL;
            return this;
        }

        /// <summary>
        /// The selection events change only the visuals, never ItemMode.
        /// </summary>
        public void Items_ShowSelected()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showSelected"));
		}
		
        public void Items_ShowScaleDown()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showScaleDown"));
		}
		
        public void Items_ShowScaleUp()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showScaleUp"));
		}
		
        public void Items_ShowNotSelected()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showNotSelected"));
		}
		
        public void Items_ShowTopWin()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showTopWin"));
		}
		
        public void Items_ShowLeaders()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showLeaders"));
		}
		
        public void Items_ShowLevel()
        {
			_items.StateMachine.SendEvent(new ParamEvent<string>("showLevel"));
		}
		/// <summary>
		/// Assigns _items, which every Items_* helper and As* method needs.
		/// </summary>
		protected override void InitializeComponents()
        {
            _items = _sceneObject.FindById<ControlNode>(@"items");


            base.InitializeComponents();
        }

        public void Items_ShowBalance()
        {
            _items.StateMachine.SendEvent(new ParamEvent<string>("showBalance"));
        }
    }
}
