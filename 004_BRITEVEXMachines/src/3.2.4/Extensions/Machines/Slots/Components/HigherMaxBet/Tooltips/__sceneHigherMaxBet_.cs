/*
 * Binds a V3 scene resource for the higher max bet tooltip to a control. It looks up the tooltip
 * widget and its render target by id during initialization, and exposes two methods that drive the
 * widget's state machine with named show and hide events.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet.Tooltips
{
    [SceneResource ( "ExternalTooltips/SceneHigherMaxBet@.object",
                              ScreenConstructor.New,
                              SceneVersion.V3 )]
    public class SceneHigherMaxBet : UIControlV3
    {
        #region Controls

        public WidgetNode _higherMaxBet;
        public RenderTargetNode _higherMaxBethigherMaxBet;

        #endregion

        public SceneHigherMaxBet ( ContainerNode rootNode, IHierarchicContentManager contentManager ) 
            : base ( rootNode, contentManager )
        {
        }

        #region Controller methods

        /// <summary>
        /// The event name is a plain string sent to the widget's state machine, and nothing here
        /// checks it against that machine. InitializeComponents must have run first, or the widget
        /// field is still null.
        /// </summary>
        public void HigherMaxBet_HideHigherMaxBet ()
        {
            _higherMaxBet.StateMachine.SendEvent ( new ParamEvent<string> ( "HideHigherMaxBet" ) );
        }

        public void HigherMaxBet_HigherMaxBet()
        {
            _higherMaxBet.StateMachine.SendEvent(new ParamEvent<string>("HigherMaxBet"));
        }

        #endregion

        #region Common methods

        protected override void InitializeComponents()
        {
            // The render target is searched inside the widget, not the whole scene, so the widget
            // lookup must come first. Both fields are set before the base initialization runs.
            _higherMaxBet = _sceneObject.FindById < WidgetNode > ( "HigherMaxBet" );
            _higherMaxBethigherMaxBet = _higherMaxBet.FindById < RenderTargetNode > ( "higherMaxBet" );

            base.InitializeComponents ();
        }
        #endregion
    }
}
