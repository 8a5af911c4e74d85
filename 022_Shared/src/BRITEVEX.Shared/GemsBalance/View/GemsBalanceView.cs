/*
 * A scene-backed control that displays the gems balance text and turns touches on its indication
 * widget into a BalanceClick event. InitializeComponents looks up the three nodes by id before
 * calling the base. OnInitialize hooks the touch handler, and OnDeinitialize unhooks it before
 * base teardown. Setting the balance also posts "show" to the indication's state machine.
 */
#region using

using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

#endregion

namespace BRITEVEX.Viper.Extensions.GemsBalance.View
{
	[ SceneResource( "SlotoCardsVer2/Gems/Indication/sceneGemsIndication.object", ScreenConstructor.SharedCM, SceneVersion.V3 ) ]
	public class GemsBalanceView: UIControlV3, IGemsBalanceView
	{
		#region widgets

		public WidgetNode _gemsIndication;

		public ContainerNode _gemsObject;

		public BitmapTextNode _txtGemsBalance;

		#endregion


		#region EventHandling

		/// <summary>
		/// Starts with an empty delegate, so raising the event needs no null check when nothing is
		/// subscribed.
		/// </summary>
		public event Action BalanceClick = delegate {};

		#endregion


		public GemsBalanceView( ContainerNode rootNode, IHierarchicContentManager contentManager ): base( rootNode, contentManager )
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_gemsIndication.TouchEvent += OnGemsIndicationTouch;
		}

		protected override void OnDeinitialize()
		{
			_gemsIndication.TouchEvent -= OnGemsIndicationTouch;

			base.OnDeinitialize();
		}

		#region interface Methods

		public void SetBalance( string balance )
		{
			_txtGemsBalance.TextLineRenderer.Text = balance;

			GemsIndication_Show();
		}

		#endregion

		#region GemIndication

		private void OnGemsIndicationTouch( WidgetNode widget, AbstractTouchEvent e )
		{
			// BalanceClick is handed to FilterEvent keyed on UpEvent, so the click is tied to the
			// touch's up phase.
			e.FilterEvent< UpEvent >( BalanceClick );
		}

		public void GemsIndication_Hide()
		{
			_gemsIndication.PostStateMachineEvent( "hide" );
		}

		public void GemsIndication_Show()
		{
			_gemsIndication.PostStateMachineEvent( "show" );
		}

		#endregion


		#region region OVERRIDABLE METHODS

		protected override void InitializeComponents()
		{
			#region SCENE COMPONENT PATH INITIALIZATION

			// Lookups are nested: gemsObject is searched under gemsIndication, and the text node
			// under gemsObject, so the scene must keep that hierarchy.
			_gemsIndication = _sceneObject.FindById< WidgetNode >( "gemsIndication" );
			_gemsObject = _gemsIndication.FindById< ContainerNode >( "gemsObject" );
			_txtGemsBalance = _gemsObject.FindById< BitmapTextNode >( "txtGemsBalance" );

			#endregion

			base.InitializeComponents();
		}

		#endregion
	}
}
