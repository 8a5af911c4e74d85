/*
 * Wraps a small card animation scene made of a card node driven by state-machine events and a
 * holder into which another card control is placed. AddCard puts a node into the holder, and the
 * other methods post show or hide events to the card node. ShowAppearanceOneCard returns the task
 * from the async post so a caller can await the appearance. Card_ShowAppearanceOneCard posts the
 * same event without waiting.
 */
using System.Threading.Tasks;
using Evtero.Content;
using SYDENOR.Common.UI;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
	[SceneResource("SlotoCardsVer2/Popups/LegacyCardsPackage/sceneSmallCardAnim.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.Ver1)]
	public class SmallCardAnimation : UIControlV3
	{
		public ControlNode _card;
		public ContainerNode _cardHolder;
		public SmallCardAnimation(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
		{

		}

		public Task ShowAppearanceOneCard()
		{
			return _card.PostStateMachineEventAsync("ShowAppearanceOneCard");
		}

		public void AddCard(AbstractNode cardControl)
		{
			_cardHolder.AddChild(cardControl);
		}

		public void Card_ShowStaticCard()
		{
			_card.PostStateMachineEvent("ShowStaticCard");
		}

		public void Card_ShowAppearanceOneCard()
		{
			_card.PostStateMachineEvent("ShowAppearanceOneCard");
		}

		public void Card_HideCard()
		{
			_card.PostStateMachineEvent("HideCard");
		}
		
		/// <summary>
		/// CardHolder is searched inside the card node, so the card must be found first.
		/// </summary>
		protected override void InitializeComponents()
		{
			_card = _sceneObject.FindById<ControlNode>("card");
			_cardHolder = _card.FindById<ContainerNode>("CardHolder");
			base.InitializeComponents();
		}
	}
}
