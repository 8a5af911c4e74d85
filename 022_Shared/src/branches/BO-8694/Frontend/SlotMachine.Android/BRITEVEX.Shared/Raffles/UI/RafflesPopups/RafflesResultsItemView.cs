/*
 * A list row for the draw history popup. InitializeComponents finds its text nodes by id under
 * InfoContainer, and SetData copies a DrawInfo's place and its golden and silver winner names and
 * values into those nodes.
 */
using ContentSystem.Scenes;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Primitives;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using static BRITEVEX.Shared.Raffles.Model.RafflesResults;

namespace BRITEVEX.Shared.Raffles.UI
{
	[SceneResource("Raffles/Popup/History/info.object", (ScreenConstructor)2, (SceneVersion)1)]
	public class RafflesResultsItem : ScrollItemNode, IDataView<DrawInfo>
	{
		public ControlNode _infoContainer;
		public TtfTextNode _goldenWinnersName;
		public BitmapTextNode _goldenWinnersValue;
		public TtfTextNode _silverWinnersName;
		public BitmapTextNode _silverWinnersValue;
		public BitmapTextNode _numValue;

		public RafflesResultsItem(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
		}

		public void SetData(DrawInfo model, int tag)
		{
			// Each call sets all five texts, so binding the row to another DrawInfo leaves no text
			// from the previous one.
			_numValue.TextRenderer.Text = model.Place;
			_goldenWinnersName.TextRenderer.Text = model.GoldenName;
			_goldenWinnersValue.TextRenderer.Text = model.GoldenValue;
			_silverWinnersName.TextRenderer.Text = model.SilverName;
			_silverWinnersValue.TextRenderer.Text = model.SilverValue;
		}

		protected override void InitializeComponents()
		{
			// The five text nodes are searched only inside InfoContainer, so that node must be
			// found first. All of these lookups run before base.InitializeComponents.
			_infoContainer = base._sceneObject.FindById<ControlNode>("InfoContainer");
			_goldenWinnersName = _infoContainer.FindById<TtfTextNode>("GoldenWinnersName");
			_goldenWinnersValue = _infoContainer.FindById<BitmapTextNode>("GoldenWinnersValue");
			_silverWinnersName = _infoContainer.FindById<TtfTextNode>("SilverWinnersName");
			_silverWinnersValue = _infoContainer.FindById<BitmapTextNode>("SilverWinnersValue");
			_numValue = _infoContainer.FindById<BitmapTextNode>("NumValue");
			base.InitializeComponents();
		}
	}
}
