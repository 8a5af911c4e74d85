/*
 * Scroll-list item showing one game icon. It hosts a GameIconSceneObject inside the PlaceItem node
 * and forwards view-model data to it. Its item size is fixed at construction.
 */
using Evtero;
using Evtero.MVC;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;

namespace BRITEVEX.Machines.Tournamania.View
{
	[SceneResource("IngameTournamania/sceneGameItem@.object", ScreenConstructor.SimpleControl)]
	public class SwitchGameIcon : ScrollSceneItem, IDataView<GameIconViewModel>
	{
		#region Fields

		protected SceneObject _iconContainer;

		protected SceneObject _placeItem;

		private readonly Size _itemSize;
		private readonly GameIconSceneObject _innerGameIcon;

		#endregion

		#region Constructors

		public SwitchGameIcon(SceneObject sceneObject, RemoteUIFactory remoteUiFactory,
			IGameIconProvider gameIconProvider) : base(sceneObject)
		{
			// Captured once, so later changes to the scene object's size do not change ItemSize.
			_itemSize = sceneObject.Model.Size;
			_innerGameIcon = new GameIconSceneObject(sceneObject.Game, remoteUiFactory, gameIconProvider);
			// PlaceItem is set in InitializeComponents, found under IconContainer, and must exist
			// before this line runs.
			_placeItem.AddChild(_innerGameIcon);
		}

		#endregion

		public override Size ItemSize
		{
			get { return _itemSize; }
		}

		/// <summary>
		/// Only the model is forwarded; the tag is not used here.
		/// </summary>
		public void SetData(GameIconViewModel model, int tag)
		{
			_innerGameIcon.SetData(model);
		}

		protected override void InitializeComponents()
		{
			_iconContainer = _sceneObject.FindById<SceneObject>("IconContainer");
			_placeItem = _iconContainer.FindById<SceneObject>("PlaceItem");
			base.InitializeComponents();
		}
	}
}
