using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts {
	/// <summary>
	/// The free spins overlay.
	/// </summary>
	[SceneResource("Lobby/sceneChooseFreeSpinGame@.object", ScreenConstructor.SceneObject)]
	public class FreeSpinsOverlay : UIControl {
		#region UI controls
		protected SceneObject _innerArea = null;
		protected TextSceneObject _titleTxt;
		#endregion
		#region UI initialization
		protected override void InitializeComponents() {
			_innerArea = _sceneObject.FindById<SceneObject>(FastString.Make("InnerArea"));
			_titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));

			base.InitializeComponents();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Arena.FriendsAndGifts.Gifts.FreeSpinsOverlay"/> class.
		/// </summary>
		/// <param name="rootSceneObject">Root scene object.</param>
		public FreeSpinsOverlay(SceneObject rootSceneObject) : base(rootSceneObject) {
		}
		/// <summary>
		/// Inner area.
		/// </summary>
		/// <value>The inner area.</value>
		public SceneObject InnerArea { 
			get {
				return _innerArea;
			}
		}
		#endregion
	}
}
