/*
 * Scroll list item loaded from the empty-set scene resource that displays no model data.
 */
using Evtero.Content;
using Evtero.MVC;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Set
{
	[SceneResource( "SlotoCards/Album/sceneCollectiblesEmptySetItem.object" )]
	public class EmptySetListItem : ScrollItemNode, IDataView<EmptySetViewModel>
	{
		public ControlNode _emptySetItem;

		public EmptySetListItem( AbstractNode node, IHierarchicContentManager contentManager ) : base( node, contentManager ) { }

		/// <summary>
		/// Ignores both model and tag, so every such row looks the same.
		/// </summary>
		public void SetData( EmptySetViewModel model, int tag ) { }

		protected override void InitializeComponents()
		{
			// Looked up by id in the scene object before base initialization continues.
			_emptySetItem = _sceneObject.FindById<ControlNode>( "EmptySetItem" );
			base.InitializeComponents();
		}
	}
}
