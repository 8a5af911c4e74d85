/*
 * The popup listing past draws. It binds scene nodes by id, exposes the list container and scroll
 * bar to whatever code fills the rows, and formats the silver and golden draw dates. It closes
 * itself with Unit.Nothing when the close button is clicked. The CloseBtn_ methods change the
 * close button's visual state by sending named events to its state machine.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView.V3;
using ViewContext = SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Shared.Raffles.UI
{
	[SceneResource("Raffles/Popup/History/PopupDrawHistory@.object", (ScreenConstructor)2, (SceneVersion)1)]
	public class RafflesResultsPopup : PopupV3<Unit>
	{
		public static readonly IShowingBehavior<AbstractNode> ShowingBehavior = new ViewContext.GenericShowingBehavior<AbstractNode>
		{
			Flags = ViewContext.ShowingBehaviorOptions.CloseAllPopups | ViewContext.ShowingBehaviorOptions.NotCloseBelow
		};
		public TtfTextNode _silverDrawDate;
		public TtfTextNode _goldenDrawDate;
		public LinearLayoutGroupNode _infoContainer;
		public ContainerNode _scrolBar;
		public ButtonNode _closeBtn;
		public SpriteNode _scroll_bar_bg;
		public ContainerNode _scroll_bar_container;
		public NinePatchScrollBarNode _scroll_bar;
		public LinearLayoutGroupNode InfoContainer => _infoContainer;

		public AbstractScrollBarNode ScrollBar => _scroll_bar;

		public ContainerNode ScrollBarNode => _scroll_bar_container;

		public RafflesResultsPopup(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
			// _closeBtn must already be bound when the constructor body runs, so this hookup
			// relies on the base constructor having populated the fields.
			_closeBtn.Clicked += delegate
			{
				DoClose(Unit.Nothing);
			};
		}

		public void SetGoldenDate(DateTime dateTime)
		{
			_goldenDrawDate.TextRenderer.Text = FormatDate(dateTime);
		}

		public void SetSilverDate(DateTime dateTime)
		{
			_silverDrawDate.TextRenderer.Text = FormatDate(dateTime);
		}

		private string FormatDate(DateTime dateTime)
		{
			// hh gives a two-digit 12-hour hour and tt the AM/PM marker, so five past two in the
			// afternoon prints as 02:05 PM. The month and marker names come from the current
			// culture, and no time-zone conversion happens here.
			return dateTime.ToString("MMM d yyyy, hh:mm tt");
		}

		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("noSoundHover"));
		}

		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("yesSoundHover"));
		}

		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("up"));
		}

		protected override void InitializeComponents()
		{
			_silverDrawDate = base._sceneObject.FindById<TtfTextNode>("SilverDrawDate");
			_goldenDrawDate = base._sceneObject.FindById<TtfTextNode>("GoldenDrawDate");
			_infoContainer = base._sceneObject.FindById<LinearLayoutGroupNode>("InfoContainer");
			_scrolBar = base._sceneObject.FindById<ContainerNode>("scrolBar");
			_closeBtn = base._sceneObject.FindById<ButtonNode>("CloseBtn");
			// These lookups search inside scrolBar and then inside scroll_bar_container, so they
			// must come after those nodes are found.
			_scroll_bar_bg = _scrolBar.FindById<SpriteNode>("scroll_bar_bg");
			_scroll_bar_container = _scrolBar.FindById<ContainerNode>("scroll_bar_container");
			_scroll_bar = _scroll_bar_container.FindById<NinePatchScrollBarNode>("scroll_bar");
			base.InitializeComponents();
		}
	}
}
