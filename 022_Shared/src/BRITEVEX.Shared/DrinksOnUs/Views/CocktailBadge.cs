/*
 * Payment page badge control whose touches raise Clicked and whose bonus word animation is driven
 * by string events sent to its state machine. Tooltip controls are attached to and removed from
 * the CocktailTooltip node.
 */
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
	[SceneResource( "Popups/PaymentPage/sceneCocktailBadge.object" )]
	public class CocktailBadge : UIControlV3, IAfterPurchaseBonusIndicator
	{
		public ControlNode _lights;
		public ControlNode _bonusWordAnimation;
		public ControlNode _cocktailTooltip;

		public CocktailBadge( WidgetNode node, IHierarchicContentManager contentManager ) : base( node, contentManager )
		{
			// Only TouchEvent instances pass FilterEvent before Clicked runs; Clicked starts with
			// an empty handler, so it never needs a null check.
			node.TouchEvent += ( w, e ) => e.FilterEvent<TouchEvent>( Clicked );
		}

		public event System.Action Clicked = () => { };

		public void ShowBlink()
		{
			BonusWordAnimation_ShowAnimation();
		}

		public void AddTooltip( UIControlV3 tooltip )
		{
			_cocktailTooltip.AddChild( tooltip );
		}

		public void RemoveTooltip( UIControlV3 tooltip )
		{
			_cocktailTooltip.RemoveChild( tooltip, ComponentRemoveMode.FromAll );
		}

		public void BonusWordAnimation_ShowStatic()
		{
			_bonusWordAnimation.StateMachine.SendEvent( new ParamEvent<string>( "ShowStatic" ) );
		}

		public void BonusWordAnimation_ShowAnimation()
		{
			_bonusWordAnimation.StateMachine.SendEvent( new ParamEvent<string>( "ShowAnimation" ) );
		}
		
		protected override void InitializeComponents()
		{
			// The fields are filled here rather than in the constructor, and the methods above use
			// them without null checks.
			_lights = _sceneObject.FindById<ControlNode>( "Lights" );
			_bonusWordAnimation = _sceneObject.FindById<ControlNode>( "BonusWordAnimation" );
			_cocktailTooltip = _sceneObject.FindById<ControlNode>( "CocktailTooltip" );

			base.InitializeComponents();
		}
	}
}
