/*
 * Drives one cocktail shaker in a bonus pick screen by sending named state-machine events to nodes
 * of a loaded scene, and reports touches and the end of its animation to whoever owns it.
 * InitializeComponents resolves every node field by id from the scene tree, and the constructor
 * then wires touch input on the animation widget to Clicked and a scene event to
 * OnShakerAnimationFinished. A caller typically enables the shaker, lets the player pick, then
 * calls Win or Lose with the cocktail type and percentage to play the reveal. The many one-line
 * helpers each post one fixed event name to one node.
 */
using System;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using Evtero.Events;
using Evtero.Events.Filters;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
	/// <summary>
	/// Ties the class to the shaker scene file so the screen framework can build it from that
	/// content under either listed path.
	/// </summary>
	[SYDENOR.Common.UI.MultiSceneResource(ContentSystem.Scenes.SceneVersion.V3, "CocktailBonusMinigame/sceneShaker.object", "SevenCocktailBonusMinigame/sceneShaker.object")]
    [SYDENOR.Common.UI.SceneResource("SevenCocktailBonusMinigame/sceneShaker.object", SYDENOR.Common.UI.ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V3)]
    public class ShakerScene : SYDENOR.Common.UI.UIControlV3
    {
        /// <summary>
        /// Hides the base Clicked event with one that carries the shaker's Index, so a row of
        /// shakers can share one handler. Starting with a no-op lambda lets it be invoked without a
        /// null check.
        /// </summary>
        public new event System.Action<int> Clicked = _ => { };
        /// <summary>
        /// Raised when the scene emits its "startLucyIdle" event, which the constructor routes here
        /// through ShakerAnimationFinished.
        /// </summary>
        public event System.Action OnShakerAnimationFinished = () => { };

        /// <summary>
        /// Passed through Clicked so the listener can tell which shaker was touched.
        /// </summary>
        public int Index { get; set; }
        public bool HasAlreadySelected { get; set; }

        public Evtero.Scene.V3.Widgets.WidgetNode _shakerAnimation;

        public Evtero.Scene.V3.ControlNode _shaker;

        public Evtero.Scene.V3.ControlNode _liquidColor;

        public Evtero.Scene.V3.SpriteNode _hole;

        public Evtero.Scene.V3.ContainerNode _liquid2;

        public Evtero.Scene.V3.ContainerNode _liquid1;

        public Evtero.Scene.V3.ControlNode _glass;

        public Evtero.Scene.V3.BitmapTextNode _shakerWinningPercentsTxt;

        public Evtero.Scene.V3.ControlNode _extraDrinkIndication;

        public Evtero.Scene.V3.ControlNode _glowModes;

        public Evtero.Scene.V3.ControlNode _extraDrinkIndicationDark;

        public Evtero.Scene.V3.BitmapTextNode _shakerPercentsGrayTxt;

        public Evtero.Scene.V3.BitmapTextNode _txtExtraDrink;

        public Evtero.Scene.V3.ControlNode _liquid2LiquidColor;

        public Evtero.Scene.V3.ControlNode _liquid1LiquidColor;

        public Evtero.Scene.V3.SpriteNode _glow;

        public Evtero.Scene.V3.BitmapTextNode _extraDrinkIndicationDarktxtExtraDrink;

		/// <summary>
		/// The body dereferences _shakerAnimation right after the base constructor returns, so that
		/// field must already be assigned by then; InitializeComponents is the only place in this
		/// class that assigns it.
		/// </summary>
		public ShakerScene(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // Only TouchEvent instances pass the filter, so other events arriving on the widget do
            // not raise Clicked.
            _shakerAnimation.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(() => Clicked(Index));
            // Matching by event name lets the scene's own timeline say when the animation has
            // reached its idle point, rather than a timer in code.
            _shakerAnimation.EventFilters.Add(new EventFilterByEventName("startLucyIdle", ShakerAnimationFinished));
        }

        public void StartGlow(int phase)
        {
            // The event name is built from the number, so phase 2 sends "ShowPhase2", the same
            // name GlowModes_ShowPhase2 posts; this path uses SendEvent with a ParamEvent instead
            // of PostStateMachineEvent.
            _glowModes.StateMachine.SendEvent(new ParamEvent<string>("ShowPhase" + phase));
        }

	    public void StartBlink()
	    {
		    Shaker_ShowGlowStarting();
	    }

        public void Disable() {
            // Touch input comes from this same widget, so disabling it stops further Clicked
            // events from this shaker.
            _shakerAnimation.Disabled = true;
        }

        public void Enable() {
            _shakerAnimation.Disabled = false;
        }

        public void Win(CocktailTypes type, double percents, bool isExtra=false)
        {
            // Pina colada has its own shaker animation; every other cocktail type shares
            // ShowAnimation1.
            if (type == CocktailTypes.PinaColada)
            {
                ShakerAnimation_ShowAnimationPinaColada();
            }
            else
            {
                ShakerAnimation_ShowAnimation1();
            }

			Shaker_ShowFlyingShaker();

            // One event built from the cocktail type is sent to the main liquid, both liquid
            // layers and the glass so all four show the same drink together.
            var sendEvent = new ParamEvent<string>(type.ToState());
	        _liquidColor.StateMachine.SendEvent(sendEvent);
	        _liquid1LiquidColor.StateMachine.SendEvent(sendEvent);
			_liquid2LiquidColor.StateMachine.SendEvent(sendEvent);
			_glass.StateMachine.SendEvent(sendEvent);

            // The winning text is filled after the state events are queued; the value is formatted
            // with comma separation and a fractional part.
            _shakerWinningPercentsTxt.TextLineRenderer.Text = percents.ToCommaSeparatedStringWithFractional();

	        // Only shows the indicator; nothing in Win hides it, so ExtraDrinkIndication_Hide must
	        // be called to clear it when the shaker is reused.
	        if (isExtra)
	        {
		        ExtraDrinkIndication_Show();
	        }
        }

        /// <summary>
        /// The losing path shows the dark shaker and, for an extra drink, its dark indicator
        /// instead of the lit one.
        /// </summary>
        public void Lose(double percents,bool isExtra)
        {
            Shaker_ShowDarkShaker();
            
            if (isExtra)
            {
                ExtraDrinkIndicationDark_Show();
            }

            // Both the normal and the gray text get the same formatted value, so whichever one the
            // dark state shows reads correctly; the gray one is set through TextRenderer rather
            // than TextLineRenderer.
            _shakerWinningPercentsTxt.TextLineRenderer.Text = percents.ToCommaSeparatedStringWithFractional();
            _shakerPercentsGrayTxt.TextRenderer.Text = percents.ToCommaSeparatedStringWithFractional();
        }

	    /// <summary>
	    /// Wrapped in a method because the event filter takes a callback; invoking the event
	    /// directly keeps subscribers that join after construction.
	    /// </summary>
	    private void ShakerAnimationFinished()
	    {
            OnShakerAnimationFinished();
	    }

        /// <summary>
        /// Each helper from here down posts one fixed event name to one node's state machine; the
        /// names must match states defined in the scene file.
        /// </summary>
        public void ShakerAnimation_ShowStatic() { _shakerAnimation.PostStateMachineEvent("ShowStatic"); }

        public void ShakerAnimation_ShowAnimation1() { _shakerAnimation.PostStateMachineEvent("ShowAnimation1"); }

        public void ShakerAnimation_ShowAnimationPinaColada() { _shakerAnimation.PostStateMachineEvent("ShowAnimationPinaColada"); }

        public void Shaker_ShowInitial() { _shaker.PostStateMachineEvent("ShowInitial"); }

        public void Shaker_ShowGlowStarting() { _shaker.PostStateMachineEvent("ShowGlowStarting"); }

        public void Shaker_ShowSparks() { _shaker.PostStateMachineEvent("ShowSparks"); }

        public void Shaker_ShowFlyingShaker() { _shaker.PostStateMachineEvent("ShowFlyingShaker"); }

        public void Shaker_ShowDarkShaker() { _shaker.PostStateMachineEvent("ShowDarkShaker"); }

        public void GlowModes_ShowPhase1() { _glowModes.PostStateMachineEvent("ShowPhase1"); }

        public void GlowModes_ShowPhase2() { _glowModes.PostStateMachineEvent("ShowPhase2"); }

        public void GlowModes_ShowPhase3() { _glowModes.PostStateMachineEvent("ShowPhase3"); }

        /// <summary>
        /// Both extra-drink indicators use lowercase "show" and "hide", unlike the capitalised Show
        /// names elsewhere.
        /// </summary>
        public void ExtraDrinkIndicationDark_Hide() { _extraDrinkIndicationDark.PostStateMachineEvent("hide"); }

        public void ExtraDrinkIndicationDark_Show() { _extraDrinkIndicationDark.PostStateMachineEvent("show"); }

        /// <summary>
        /// The same seven cocktail names are posted to the main liquid, both liquid layers and the
        /// glass; Win reaches these nodes in one call through the type's state name.
        /// </summary>
        public void LiquidColor_ShowBloodyMary() { _liquidColor.PostStateMachineEvent("ShowBloodyMary"); }

        public void LiquidColor_ShowWhiteRussian() { _liquidColor.PostStateMachineEvent("ShowWhiteRussian"); }

        public void LiquidColor_ShowCubaLibre() { _liquidColor.PostStateMachineEvent("ShowCubaLibre"); }

        public void LiquidColor_ShowDaiquiri() { _liquidColor.PostStateMachineEvent("ShowDaiquiri"); }

        public void LiquidColor_ShowLongIsland() { _liquidColor.PostStateMachineEvent("ShowLongIsland"); }

        public void LiquidColor_ShowMargarita() { _liquidColor.PostStateMachineEvent("ShowMargarita"); }

        public void LiquidColor_ShowPinaColada() { _liquidColor.PostStateMachineEvent("ShowPinaColada"); }

        public void Liquid2LiquidColor_ShowBloodyMary() { _liquid2LiquidColor.PostStateMachineEvent("ShowBloodyMary"); }

        public void Liquid2LiquidColor_ShowWhiteRussian() { _liquid2LiquidColor.PostStateMachineEvent("ShowWhiteRussian"); }

        public void Liquid2LiquidColor_ShowCubaLibre() { _liquid2LiquidColor.PostStateMachineEvent("ShowCubaLibre"); }

        public void Liquid2LiquidColor_ShowDaiquiri() { _liquid2LiquidColor.PostStateMachineEvent("ShowDaiquiri"); }

        public void Liquid2LiquidColor_ShowLongIsland() { _liquid2LiquidColor.PostStateMachineEvent("ShowLongIsland"); }

        public void Liquid2LiquidColor_ShowMargarita() { _liquid2LiquidColor.PostStateMachineEvent("ShowMargarita"); }

        public void Liquid2LiquidColor_ShowPinaColada() { _liquid2LiquidColor.PostStateMachineEvent("ShowPinaColada"); }

        public void Liquid1LiquidColor_ShowBloodyMary() { _liquid1LiquidColor.PostStateMachineEvent("ShowBloodyMary"); }

        public void Liquid1LiquidColor_ShowWhiteRussian() { _liquid1LiquidColor.PostStateMachineEvent("ShowWhiteRussian"); }

        public void Liquid1LiquidColor_ShowCubaLibre() { _liquid1LiquidColor.PostStateMachineEvent("ShowCubaLibre"); }

        public void Liquid1LiquidColor_ShowDaiquiri() { _liquid1LiquidColor.PostStateMachineEvent("ShowDaiquiri"); }

        public void Liquid1LiquidColor_ShowLongIsland() { _liquid1LiquidColor.PostStateMachineEvent("ShowLongIsland"); }

        public void Liquid1LiquidColor_ShowMargarita() { _liquid1LiquidColor.PostStateMachineEvent("ShowMargarita"); }

        public void Liquid1LiquidColor_ShowPinaColada() { _liquid1LiquidColor.PostStateMachineEvent("ShowPinaColada"); }

        public void Glass_ShowLongIsland() { _glass.PostStateMachineEvent("ShowLongIsland"); }

        public void Glass_ShowBloodyMary() { _glass.PostStateMachineEvent("ShowBloodyMary"); }

        public void Glass_ShowWhiteRussian() { _glass.PostStateMachineEvent("ShowWhiteRussian"); }

        public void Glass_ShowCubaLibre() { _glass.PostStateMachineEvent("ShowCubaLibre"); }

        public void Glass_ShowDaiquiri() { _glass.PostStateMachineEvent("ShowDaiquiri"); }

        public void Glass_ShowMargarita() { _glass.PostStateMachineEvent("ShowMargarita"); }

        public void Glass_ShowPinaColada() { _glass.PostStateMachineEvent("ShowPinaColada"); }

        public void ExtraDrinkIndication_Hide() { _extraDrinkIndication.PostStateMachineEvent("hide"); }

        public void ExtraDrinkIndication_Show() { _extraDrinkIndication.PostStateMachineEvent("show"); }

        /// <summary>
        /// Lookups run from parent to child: _shaker, _liquid1, _liquid2, _glowModes and both
        /// indicators must be resolved before children are searched inside them, so reordering
        /// these lines can leave a parent null.
        /// </summary>
        protected override void InitializeComponents()
        {
            _shakerAnimation = _sceneObject.FindById<WidgetNode>("ShakerAnimation");
            _shaker = _shakerAnimation.FindById<ControlNode>("shaker");
            // The id "LiquidColor" appears again inside Liquid1 and Liquid2, whose lookups are
            // scoped to each container so every layer gets its own node.
            _liquidColor = _shakerAnimation.FindById<ControlNode>("LiquidColor");
            _hole = _shakerAnimation.FindById<SpriteNode>("hole");
            _liquid2 = _shakerAnimation.FindById<ContainerNode>("Liquid2");
            _liquid1 = _shakerAnimation.FindById<ContainerNode>("Liquid1");
            _glass = _shakerAnimation.FindById<ControlNode>("Glass");
            _shakerWinningPercentsTxt = _shakerAnimation.FindById<BitmapTextNode>("ShakerWinningPercentsTxt");
            _extraDrinkIndication = _shakerAnimation.FindById<ControlNode>("extraDrinkIndication");
            _glowModes = _shaker.FindById<ControlNode>("GlowModes");
            _extraDrinkIndicationDark = _shaker.FindById<ControlNode>("extraDrinkIndicationDark");
            _shakerPercentsGrayTxt = _shaker.FindById<BitmapTextNode>("ShakerPercentsGrayTxt");
            _txtExtraDrink = _extraDrinkIndication.FindById<BitmapTextNode>("txtExtraDrink");
            _liquid2LiquidColor = _liquid2.FindById<ControlNode>("LiquidColor");
            _liquid1LiquidColor = _liquid1.FindById<ControlNode>("LiquidColor");
            _glow = _glowModes.FindById<SpriteNode>("glow");
            // Both indicators contain a "txtExtraDrink" child, so each is found inside its own
            // parent.
            _extraDrinkIndicationDarktxtExtraDrink = _extraDrinkIndicationDark.FindById<BitmapTextNode>("txtExtraDrink");
            // Called after all fields are set, so any base work runs on a fully resolved node set.
            base.InitializeComponents();
        }
    }
}
