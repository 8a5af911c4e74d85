/*
 * Wraps the scene for one card holder in the choose-for-me popup. It exposes the inner placeholder
 * node that receives a card's visual and lets the presenter give the holder an id. It also drives
 * the holder's state machine, where SwitchToShiny fires the "transformation" event. The presenter
 * sets position, angle and scale, and this view only fixes the transform origin they use.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.ChooseForMe.Card
{
	// ReSharper disable once ClassNeverInstantiated.Global
	[SceneResource(@"ShinyWand/ChooseForMePopup/sceneCardHolder.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
	public class ShinyWandChooseForMeCardView : ShinyWandViewBase, IShinyWandChooseForMeCardView
	{
		public ControlNode _containerCardPlaceHolder;
		public ContainerNode _cardPlaceholder;

		public ShinyWandChooseForMeCardView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
			// Puts the transform origin at the middle of the top edge, so a holder 200 wide gets
			// (100, 0).
			TransformModel.Origin = new Vector2D(BoundingRect.Width/2f, 0);
		}

		public ContainerNode Holder { get { return _cardPlaceholder; } }

		public void SetId(string id)
		{
			Id = id;
		}

		public void SwitchToShiny()
		{
			ContainerCardPlaceHolder_Transformation();
		}

		#region StateMachineCommands
		
		public void ContainerCardPlaceHolder_Default()
		{
			_containerCardPlaceHolder.PostStateMachineEvent("default");
		}

		public void ContainerCardPlaceHolder_Show()
		{
			_containerCardPlaceHolder.PostStateMachineEvent("show");
		}

		public void ContainerCardPlaceHolder_Transformation()
		{
			_containerCardPlaceHolder.PostStateMachineEvent("transformation");
		}

		public void ContainerCardPlaceHolder_Idle()
		{
			_containerCardPlaceHolder.PostStateMachineEvent("idle");
		}

		#endregion

		protected override void InitializeComponents()
		{
			_containerCardPlaceHolder = _sceneObject.FindById<ControlNode>("containerCardPlaceHolder");
			// This node is searched inside the container, not the whole scene, so the container
			// must be found first.
			_cardPlaceholder = _containerCardPlaceHolder.FindById<ContainerNode>("cardPlaceholder");
			base.InitializeComponents();
		}
	}
}
