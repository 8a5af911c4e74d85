namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using LobbyPopups;
	using Machines.Networking.Model;
	using Evtero;
	using Evtero.Scene;
	using ReelsEngine.ReelsSceneObjects;
	using Shared;
	using Shared.Common.Views.Overlays;

	/// <summary>
	/// The hq five in row popup component.
	/// </summary>
	internal class HQFiveInRowPopupComponent : FiveInRowPopupComponent
	{
		#region Constants

		/// <summary>
		/// The icons sprite sheet.
		/// </summary>
		private const string IconsSceneObject = "slot_addition/scene.object";

		#endregion

		#region Fields

		/// <summary>
		/// The _icons.
		/// </summary>
		private readonly Dictionary<int, SceneObject> _icons = new Dictionary<int, SceneObject>();

		/// <summary>
		/// The _size.
		/// </summary>
		private Size _size;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HQFiveInRowPopupComponent"/> class.
		/// </summary>
		/// <param name="uiFactory">
		/// The ui factory.
		/// </param>
		/// <param name="loadingOverlayFactory">
		/// The loadingOverlayFactory factory.
		/// </param>
		/// <param name="commandFactory">
		/// The command factory.
		/// </param>
		public HQFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
			: base(uiFactory, loadingOverlayFactory, commandFactory)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// The show popup.
		/// </summary>
		/// <param name="current">
		/// The current.
		/// </param>
		/// <param name="iconId">
		/// The icon id.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected override async Task ShowPopup(SpinResponseEx current, int iconId)
		{
			this._icons.Clear();
			this.ResourceManager.Build<SceneObject>(IconsSceneObject);
			var sprite = this.BuildScene(IconsSceneObject);
			this._size = sprite.FindById<SceneObject>("placeholder").Model.Size;
			await base.ShowPopup(current, iconId);
			sprite.ContentManager.UnLoad();
			this.ResourceManager.Unload<SceneObject>(IconsSceneObject, false);
		}

		/// <summary>
		/// The build scene.
		/// </summary>
		/// <param name="name">
		/// The name.
		/// </param>
		/// <returns>
		/// The <see cref="SceneObject"/>.
		/// </returns>
		private SceneObject BuildScene(string name)
		{
			var sprite = this.ResourceManager.Get<SceneObject>(name);
			sprite.Initialize();
			for (var index = 0; index < 30; index++)
			{
				var icon = sprite.FindById<SceneObject>($"icon_{index}");
				if (icon != null)
				{
					this._icons[index] = icon;
				}
			}

			return sprite;
		}

		/// <summary>
		/// The get icon sprite.
		/// </summary>
		/// <param name="iconId">
		/// The icon id.
		/// </param>
		/// <returns>
		/// The <see cref="IconsSceneObject"/>.
		/// </returns>
		protected override IconsSceneObject GetIconSprite(int iconId)
		{
			if (!this._icons.ContainsKey(iconId))
			{
				return null;
			}

			var baseIcon = this._icons[iconId];
			return new IconsSceneObject(baseIcon.Game, baseIcon.ContentManager)
			{
				Model =
				{
					Size = this._size
				},
				DrawableIcons =
				{
					new IconsInfo
					{
						Icon = baseIcon
					}
				}
			};
		}

		#endregion
	}
}
